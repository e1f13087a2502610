using System.Windows.Forms;
using Agilent.AgM938x.Interop;
using Agilent.AgM9300.Interop;
using Xunit;

namespace MIMOTestPlan.Tests
{
    /// <summary>Init, Close, the RF settings and Play with simulated instruments.</summary>
    public class HardwareTests
    {
        /// <summary>
        /// Runs once with two channels and once with four.
        /// </summary>
        [Theory]
        [InlineData(2)]
        [InlineData(4)]
        public void InitOpensOneGeneratorPerChannelAndLoadsTheDefaultWaveforms(int channels)
        {
            using (var d = new FormDriver())
            {
                d.Init(channels);

                Assert.Empty(d.Boxes);
                Assert.Equal("Initialization Complete", d.Get<ToolStripStatusLabel>("testStatusLabel").Text);
                Assert.True(((AgM9300Class)d.Form.M9300).Initialized);
                string details = d.Get<TextBox>("hardwareDetailsTextBox").Text;
                // All four slots are checked. Below the channel count each slot must hold a
                // generator and an "initialized" line in the details; above it, neither.
                for (int i = 0; i < 4; i++)
                {
                    Assert.Equal(i < channels, d.Form.M9381[i] != null);
                    Assert.Equal(i < channels, details.Contains("VSG address = M9381Chan" + (i + 1) + " initialized"));
                }
                // Channel 4's frequency box is live only in the four-channel run, while channel
                // 2's is live in both.
                Assert.Equal(channels > 3, d.Get<NumericUpDown>("Freq4MHzControl").Enabled);
                Assert.True(d.Get<NumericUpDown>("Freq2MHzControl").Enabled);
                Assert.Equal(new[] { "Example Tone" }, d.Items("waveformListBox"));
                Assert.Equal(new[] { "Example Sequence" }, d.Items("sequenceListBox"));
                for (int i = 0; i < channels; i++)
                {
                    AgM938xClass vsg = d.Vsg(i);
                    Assert.Equal(5200e6, vsg.RF.Frequency);
                    Assert.Equal(-2.0, vsg.RF.Level);
                    Assert.False(vsg.ALC.Enabled);
                    AgM938xArb tone = vsg.Modulation.IQ.Arbs["Example Tone"];
                    // The stub stores interleaved I/Q values, so 64 doubles are 32 samples.
                    Assert.Equal(64, tone.Data.Length);
                    Assert.Equal(100e6, tone.SampleRate);
                    Assert.Equal(6.02, tone.RmsValue);
                    // The stub's AddStep starts a step at 1 repetition, so Init must have set
                    // StepRepetitions to reach 100.
                    Assert.Equal(100, vsg.Modulation.Sequence.Sequences["Example Sequence"].Steps[0].Repetitions);
                }
            }
        }

        [Fact]
        public void CloseClosesEveryDriverAndInitWorksAgain()
        {
            using (var d = new FormDriver())
            {
                d.Init();
                // The driver objects are held before Close so that their Initialized flags can
                // still be read afterwards.
                var vsg1 = d.Vsg(0);
                var vsg2 = d.Vsg(1);
                var reference = (AgM9300Class)d.Form.M9300;

                d.Click("closeButton");

                Assert.False(vsg1.Initialized);
                Assert.False(vsg2.Initialized);
                Assert.False(reference.Initialized);
                Assert.True(d.Get<Button>("initButton").Enabled);
                Assert.False(d.Get<Button>("closeButton").Enabled);
                Assert.False(d.Get<NumericUpDown>("FreqMHzControl").Enabled);
                Assert.True(d.Get<NumericUpDown>("numChannelsControl").Enabled);
                // The RF checkboxes stay live after Close, as before Init.
                d.Get<CheckBox>("RfEnableControl").Checked = false;
                Assert.Empty(d.Boxes);

                d.Init();
                Assert.Empty(d.Boxes);
                // After the second Init, channel 2 is expected to start with its RF output off,
                // matching the RF Enable box unchecked after Close.
                Assert.True(d.Vsg(1).Initialized);
                Assert.False(d.Vsg(1).RF.OutputEnabled);
            }
        }

        [Fact]
        public void ChannelOneChangesReachEveryGeneratorAndMoveTheOthersByTheSameStep()
        {
            using (var d = new FormDriver())
            {
                d.Init();
                // Play starts first, so the check on Playing below shows that channel-one
                // frequency and amplitude changes leave generator 1 with nothing playing.
                d.Click("button2");
                d.Get<NumericUpDown>("Freq2MHzControl").Value = 5300;

                d.Get<NumericUpDown>("FreqMHzControl").Value = 5210;
                d.Get<NumericUpDown>("Amp_dBmControl").Value = -5;

                Assert.Null(d.Vsg(0).Modulation.Playing);
                Assert.Equal(5210e6, d.Vsg(0).RF.Frequency);
                // Channel 1 moved from 5200 to 5210 MHz, a step of +10. That step takes channel 2
                // from 5300 to 5310 MHz, and the -5 dBm level reaches channel 2 unchanged.
                Assert.Equal(5310e6, d.Vsg(1).RF.Frequency);
                Assert.Equal(-5.0, d.Vsg(1).RF.Level);
                // A tracked step past channel 2's 6000 MHz limit stops at the limit.
                d.Get<NumericUpDown>("Freq2MHzControl").Value = 5990;
                d.Get<NumericUpDown>("FreqMHzControl").Value = 5230;
                Assert.Equal(5230e6, d.Vsg(0).RF.Frequency);
                // Here channel 1 moves from 5210 to 5230 MHz, a step of +20, so channel 2 would
                // reach 5990 + 20 = 6010 MHz and is held at 6000.
                Assert.Equal(6000e6, d.Vsg(1).RF.Frequency);

                d.Get<CheckBox>("trackAmplitudeChangesCheckBox").Checked = false;
                // Once tracking is off, channel 2's own amplitude box opens. Channel 3's stays
                // closed because only two channels were initialized.
                Assert.True(d.Get<NumericUpDown>("AmpCh2_dBmControl").Enabled);
                Assert.False(d.Get<NumericUpDown>("AmpCh3_dBmControl").Enabled);
                d.Get<NumericUpDown>("AmpCh2_dBmControl").Value = -7;
                d.Get<NumericUpDown>("Amp_dBmControl").Value = -6;
                Assert.Equal(-6.0, d.Vsg(0).RF.Level);
                Assert.Equal(-7.0, d.Vsg(1).RF.Level);

                d.Get<CheckBox>("pulseBlankingEnableCheckBox").Checked = false;
                d.Get<CheckBox>("ModEnableControl").Checked = false;
                // Unchecking pulse blanking on channel one is expected to set Marker pulse mode on
                // generator 2, and unchecking modulation to turn its modulation off.
                Assert.Equal(AgM938xOutputPulseModeEnum.AgM938xOutputPulseModeMarker, d.Vsg(1).RF.OutputPulseMode);
                Assert.False(d.Vsg(1).Modulation.Enabled);
                Assert.Empty(d.Boxes);
            }
        }

        [Fact]
        public void PlayStartsTheSelectedWaveformOnEveryGeneratorWithOneTrigger()
        {
            using (var d = new FormDriver())
            {
                // Play before Init must not open the reference module and must show no message
                // box; the empty Boxes check further down covers this press too.
                d.Click("button2");
                Assert.Null(d.Form.M9300);

                d.Init();
                d.Click("button2");

                Assert.Empty(d.Boxes);
                for (int i = 0; i < 2; i++)
                {
                    AgM938xModulation modulation = d.Vsg(i).Modulation;
                    Assert.Equal("Example Tone", modulation.Playing);
                    // Both generators wait for an external start. The single trigger from the
                    // reference module, counted below, starts them together.
                    Assert.Equal(AgM938xStartEventEnum.AgM938xStartEventExternal, modulation.StartEvent);
                    // The power search ran on the zeros arb, which has the waveform's RMS.
                    Assert.Equal(10, modulation.IQ.Arbs["zeros"].Data.Length);
                    // The stub's Correction changes only in UsePowerSearchResult, so Play must
                    // have applied the search result on each generator.
                    Assert.Equal(6.02, d.Vsg(i).Calibration.PowerSearch.Correction);
                }
                Assert.Equal(1, ((AgM9300Class)d.Form.M9300).ReferenceBase2.ProgrammableOutputTrigger2.TriggersSent);
            }
        }

        [Fact]
        public void PlayInSequenceModeStartsTheSelectedSequenceWithItsSavedScale()
        {
            using (var d = new FormDriver())
            {
                d.Init();
                d.Get<RadioButton>("sequenceRadioButton").Checked = true;
                // Selects Example Sequence, the only item in the list after Init.
                d.Get<ListBox>("sequenceListBox").SelectedIndex = 0;

                d.Click("button2");

                Assert.Empty(d.Boxes);
                for (int i = 0; i < 2; i++)
                {
                    AgM938xModulation modulation = d.Vsg(i).Modulation;
                    Assert.Equal("Example Sequence", modulation.Playing);
                    Assert.Equal(AgM938xStartEventEnum.AgM938xStartEventExternal, modulation.StartEvent);
                    // Each generator's modulation scale is expected to equal the Scale stored with
                    // the Example Tone arb.
                    Assert.Equal(modulation.IQ.Arbs["Example Tone"].Scale, modulation.Scale);
                }
                Assert.Equal(1, ((AgM9300Class)d.Form.M9300).ReferenceBase2.ProgrammableOutputTrigger2.TriggersSent);
            }
        }
    }
}
