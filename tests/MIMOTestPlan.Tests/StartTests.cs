/*
 * Checks the main window's title and the text of its three tabs, trailing space included. The
 * assembly attribute below makes every test class in this assembly run one at a time.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIMOTestPlan.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithItsThreeTabs()
        {
            using (var form = new MIMODemoProgram())
            {
                Assert.Equal("MIMO M9381A Demo Tool", form.Text);
                var tabs = form.Controls.OfType<TabControl>().Single();
                Assert.Equal(new[] { "Hardware Configuration", "Rx Test Settings", "Tx Test " },
                    tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
            }
        }
    }
}
