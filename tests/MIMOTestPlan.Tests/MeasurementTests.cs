/*
 * Tests the Measure button on the Tx Test page, the analyzer display checkbox and what Close does
 * to the analyzer. The measurement test fills analyzer traces with known EVM summary values,
 * spectrum data and limit results before pressing button1. It then checks the text logged to
 * resultsBox and the data registers the form fills. The same run is repeated with an empty
 * analyzer and with none at all. The Close test uses ApplicationFactory.Create to see whether an
 * analyzer is still running afterwards.
 */
using System.Linq;
using System.Windows.Forms;
using Agilent.SA.Vsa;
using Xunit;
using Application = Agilent.SA.Vsa.Application;

namespace MIMOTestPlan.Tests
{
    /// <summary>The Tx Test page: Measure through the analyzer, its display toggle, and the analyzer at Close.</summary>
    public class MeasurementTests
    {
        [Fact]
        public void MeasureLogsEvmInDbAndTheSpectrumMaskResultOfEachChannel()
        {
            using (var d = new FormDriver())
            {
                d.Init(2, useVsa: true);
                Application vsa = d.Get<Application>("vsa");
                // The third summary value, 1.0, must be logged as -40.00 dB, which matches
                // 20·log10(1.0/100).
                vsa.Display.Traces[4].MeasurementData.SummaryValues = new[] { 0.0, 0.0, 1.0 };
                // 128 points rising by index, with a peak of 0.1 (-10 dBm) at point 64.
                float[] trace = Enumerable.Range(0, 128).Select(i => i * 1e-4f).ToArray();
                trace[64] = 0.1f;
                for (int channel = 0; channel < 2; channel++)
                {
                    // Traces 22 and 23 hold the spectrum of channels 0 and 1, each with 1.25 MHz
                    // between points.
                    MeasurementData data = vsa.Display.Traces[22 + channel].MeasurementData;
                    data.FloatData = trace;
                    data.XDelta = 1.25e6;
                }
                // A Pass on trace 18 is logged as "SEM 1" and a Fail on trace 19 as "SEM 0".
                vsa.Display.Traces[18].Markers.LimitResults.Add(new LimitResultData { Result = LimitTestResult.Pass });
                vsa.Display.Traces[19].Markers.LimitResults.Add(new LimitResultData { Result = LimitTestResult.Fail });

                d.Click("button1");

                Assert.Empty(d.Boxes);
                string results = d.Get<TextBox>("resultsBox").Text;
                Assert.Contains("802.11ac 2SS 80 MHz BW:", results);
                Assert.Contains("Frequency = 5200.0 MHz", results);
                Assert.Contains("RMS EVM     -40.00 dB", results);
                Assert.Contains("EVM speed:  Elapsed Time:", results);
                Assert.Contains("SEM     1 Pass/Fail", results);
                Assert.Contains("SEM     0 Pass/Fail", results);
                for (int channel = 0; channel < 2; channel++)
                {
                    MeasurementData register = vsa.DataRegisters["D" + (channel + 1)].MeasurementData;
                    // Both recordings spliced into twice the points: 14 + 114 from the first, 114 + 14 from the second.
                    Assert.Equal(256, register.Points);
                    float[] spliced = register.FloatData;
                    // Indexes 13/14, 127/128 and 241/242 are the three seams between the four
                    // spliced pieces. Each pair checks the last point of one piece and the first
                    // point of the next.
                    Assert.Equal(new[] { trace[13], trace[0], trace[113], trace[14], trace[127], trace[114] },
                        new[] { spliced[13], spliced[14], spliced[127], spliced[128], spliced[241], spliced[242] });
                    Assert.Equal(1.25e6, register.XDelta);
                    // 5200 MHz - 160 MHz - 35 MHz (28 points of 1.25 MHz) gives an expected start
                    // of 5005 MHz.
                    Assert.Equal(5200e6 - 160e6 - 1.25e6 * 28, register.XStart);
                    // The -10 dBm peak is stored with 0.01 dB added, converted to peak volts and
                    // compared to 4 decimals.
                    Assert.Equal(PeakSearch.DbmToVpk(-10 + 0.01), (double)register.State["Morgan"], 4);
                    // Each channel's trace is switched to show its own data register, D1 or D2.
                    Assert.Equal("D" + (channel + 1), vsa.Display.Traces[18 + channel].DataName);
                }
            }
        }

        [Fact]
        public void MeasureCompletesWithAnEmptyAnalyzerAndOnlyTimesWithoutOne()
        {
            using (var d = new FormDriver())
            {
                d.Init(2, useVsa: true);
                d.Click("button1");
                Assert.Empty(d.Boxes);
                // With no limit results on the analyzer, the pass/fail value is logged as 999.
                Assert.Contains("SEM     999 Pass/Fail", d.Get<TextBox>("resultsBox").Text);
            }
            using (var d = new FormDriver())
            {
                // Without the analyzer only the elapsed time is logged; no EVM or SEM lines
                // appear.
                d.Init(2);
                d.Click("button1");
                Assert.Empty(d.Boxes);
                string results = d.Get<TextBox>("resultsBox").Text;
                Assert.Contains("EVM speed:  Elapsed Time:", results);
                Assert.DoesNotContain("RMS EVM", results);
                Assert.DoesNotContain("SEM", results);
            }
        }

        [Fact]
        public void DisplayToggleShowsAndHidesTheAnalyzer()
        {
            using (var d = new FormDriver())
            {
                d.Init(2, useVsa: true);
                Application vsa = d.Get<Application>("vsa");
                d.Get<CheckBox>("vsaDisplayEnableCheckBox").Checked = false;
                Assert.False(vsa.IsVisible);
                d.Get<CheckBox>("vsaDisplayEnableCheckBox").Checked = true;
                Assert.True(vsa.IsVisible);
            }
        }

        [Fact]
        public void CloseQuitsAnAnalyzerItStartedAndOnlyClearsTheTitleOfOneItAttachedTo()
        {
            // Create() returns a running analyzer or null, as the check after Close relies on.
            // Quitting one first makes the form start its own.
            Application running = ApplicationFactory.Create();
            if (running != null)
                running.Quit();
            using (var d = new FormDriver())
            {
                d.Init(2, useVsa: true);
                // An analyzer the form starts gets this title.
                Assert.Equal("MIMO PXI VSA Demo", d.Get<Application>("vsa").Title);
                d.Click("closeButton");
                // Null here means Close quit the analyzer it started.
                Assert.Null(ApplicationFactory.Create());
            }
            // Create(true) starts an analyzer before the form opens, so the form attaches to this
            // instance.
            Application attached = ApplicationFactory.Create(true);
            using (var d = new FormDriver())
            {
                d.Init(2, useVsa: true);
                Assert.Same(attached, d.Get<Application>("vsa"));
                d.Click("closeButton");
                // An attached analyzer stays running after Close, with its title cleared to an
                // empty string.
                Assert.Same(attached, ApplicationFactory.Create());
                Assert.Equal("", attached.Title);
                Assert.Empty(d.Boxes);
            }
            // The test quits the analyzer it started so later tests begin with none running.
            attached.Quit();
        }
    }
}
