/*
 * Tests the generator monitor windows opened by monitorButton. They find the windows through
 * Application.OpenForms, read their controls with FormDriver.Field, and compare the generator each
 * window holds with the form's M9381 array. Edits in one window must reach only its own generator,
 * and Update must copy the main window's frequency into the monitor. The windows are closed in
 * finally so later tests do not find them in OpenForms.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MIMOTestPlan.Tests
{
    /// <summary>The generator monitor windows opened from the main window.</summary>
    public class MonitorTests
    {
        [Fact]
        public void MonitorShowsEachGeneratorWithoutChangingItAndSendsEditsToItsOwnGenerator()
        {
            using (var d = new FormDriver())
            {
                // Before Init there are no generators, so the button opens no monitor.
                d.Click("monitorButton");
                Assert.Empty(Application.OpenForms.OfType<vsgMonitor>());

                d.Init();
                d.Click("monitorButton");

                vsgMonitor[] monitors = Application.OpenForms.OfType<vsgMonitor>().ToArray();
                try
                {
                    // Monitors open in generator order, the first for M9381[0] and the second for
                    // M9381[1].
                    Assert.Equal(new object[] { d.Form.M9381[0], d.Form.M9381[1] }, monitors.Select(m => m.M9381));
                    for (int i = 0; i < 2; i++)
                    {
                        // Level -2 and ALC off are the generator's own values after Init, so
                        // opening a monitor must leave them unchanged.
                        Assert.Equal(-2.0, d.Vsg(i).RF.Level);
                        Assert.False(d.Vsg(i).ALC.Enabled);
                        Assert.Equal(5200m, FormDriver.Field<NumericUpDown>(monitors[i], "FreqMHzControl").Value);
                        Assert.Equal(-2m, FormDriver.Field<NumericUpDown>(monitors[i], "Amp_dBmControl").Value);
                        Assert.False(FormDriver.Field<CheckBox>(monitors[i], "AlcEnableControl").Checked);
                        Assert.True(FormDriver.Field<CheckBox>(monitors[i], "RfEnableControl").Checked);
                    }

                    // Changing the first monitor's amplitude must change only generator 0.
                    FormDriver.Field<NumericUpDown>(monitors[0], "Amp_dBmControl").Value = -10;
                    Assert.Equal(-10.0, d.Vsg(0).RF.Level);
                    Assert.Equal(-2.0, d.Vsg(1).RF.Level);

                    d.Get<NumericUpDown>("FreqMHzControl").Value = 5100;
                    // Update on the second monitor pulls in the 5100 MHz just set in the main
                    // window.
                    FormDriver.Click(FormDriver.Field<Button>(monitors[1], "UpdateButton"));
                    Assert.Equal(5100m, FormDriver.Field<NumericUpDown>(monitors[1], "FreqMHzControl").Value);
                    Assert.Empty(d.Boxes);
                }
                finally
                {
                    foreach (vsgMonitor monitor in monitors)
                        monitor.Close();
                }
            }
        }
    }
}
