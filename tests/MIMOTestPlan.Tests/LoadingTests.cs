/*
 * Tests that loading waveforms and sequences reaches both generators. They cover configuration
 * files, single user files, the sequence builder and the windowed short load. Most tests write
 * real files into a temporary folder with WaveformFiles and queue their paths in d.Picks as
 * answers to the form's file dialogs. They then press buttons by name and check the list boxes,
 * the messages gathered in d.Boxes, and each generator's Arbs, sequences and playing state. The
 * short-load and header tests call loadShortVsgWaveform and loadVsgWaveform directly on a fresh
 * AgM938xClass, so no dialogs are involved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Agilent.AgM938x.Interop;
using Xunit;

namespace MIMOTestPlan.Tests
{
    /// <summary>Loading waveforms and sequences: config files, user waveform files, the Sequence Builder, the short load.</summary>
    public class LoadingTests
    {
        /// <summary>
        /// Read as big-endian 16-bit values, these become 0.5, -0.5, 32767/32768 and -1.0 once
        /// divided by 32768. The first assertion on Tone data checks exactly this.
        /// </summary>
        static readonly short[] ToneValues = { 16384, -16384, 32767, -32768 };
        static readonly double[] RampValues = { 0.1, 0.2, 0.3, 0.4 };

        static WaveformFiles ToneAndRamp()
        {
            var files = new WaveformFiles();
            // Tone has a 50 MHz rate, marker bytes 2 and 3, linear RMS 0.5 and 75 percent scale,
            // so every header field has a value that can be checked.
            files.WriteWaveform("Tone", ToneValues, 50e6, 2, 3, 0.5, 75f);
            // Ramp stores doubles unchanged, with 3.5 dB RMS, pulse marker 1 and ALC marker 4
            // written into its .ReadMe.
            files.WriteBin("Ramp", RampValues, 25e6, 3.5, 1, 4);
            return files;
        }

        static AgM938xSequenceStep[] Steps(AgM938xClass vsg, string sequence)
        {
            return vsg.Modulation.Sequence.Sequences[sequence].Steps.ToArray();
        }

        [Fact]
        public void WaveformConfigFileReplacesAllWaveformsAndSkipsABadLine()
        {
            using (var files = ToneAndRamp())
            using (var d = new FormDriver())
            {
                d.Init();
                // Both file columns of each line name the same file. The middle line names a file
                // that was never written, which must produce a message while the other two lines
                // still load.
                d.Picks.Enqueue(files.WriteText("waveforms.csv",
                    "Tone," + files.Folder + ",Tone.WAVEFORM,Tone.WAVEFORM\r\n" +
                    "Missing," + files.Folder + ",Nope.bin,Nope.bin\r\n" +
                    "Ramp," + files.Folder + ",Ramp.bin,Ramp.bin\r\n"));

                d.Click("loadWaveformConfigFileButton");

                Assert.Contains(d.Boxes, box => box.Contains("Nope.bin"));
                Assert.Equal(new[] { "Tone", "Ramp" }, d.Items("waveformListBox"));
                Assert.Empty(d.Items("sequenceListBox"));
                for (int i = 0; i < 2; i++)
                {
                    var arbs = d.Vsg(i).Modulation.IQ.Arbs;
                    // Example Tone comes from Init; its absence shows the configuration file
                    // replaces the loaded waveforms instead of adding to them.
                    Assert.False(arbs.ContainsKey("Example Tone"));
                    Assert.False(arbs.ContainsKey("Missing"));
                    AgM938xArb tone = arbs["Tone"];
                    // 16384 / 32768 = 0.5 and -32768 / 32768 = -1.0, so the .WAVEFORM values are
                    // scaled by 1/32768.
                    Assert.Equal(new[] { 0.5, -0.5, 32767 / 32768.0, -1.0 }, tone.Data);
                    Assert.Equal(50e6, tone.SampleRate);
                    // The linear RMS 0.5 from the header is expected as 6.0206, which equals
                    // -20·log10(0.5).
                    Assert.Equal(6.0206, tone.RmsValue, 4);
                    // The 75 stored in the header is a percentage and becomes 0.75.
                    Assert.Equal(0.75, tone.Scale);
                    // Marker bytes 2 and 3 map to M2 and M3; the .ReadMe markers 1 and 4 map the
                    // same way to M1 and M4.
                    Assert.Equal(AgM938xMarkerEnum.AgM938xMarkerM2, tone.RfMarker);
                    Assert.Equal(AgM938xMarkerEnum.AgM938xMarkerM3, tone.AlcMarker);
                    AgM938xArb ramp = arbs["Ramp"];
                    Assert.Equal(RampValues, ramp.Data);
                    Assert.Equal(25e6, ramp.SampleRate);
                    Assert.Equal(3.5, ramp.RmsValue);
                    Assert.Equal(AgM938xMarkerEnum.AgM938xMarkerM1, ramp.RfMarker);
                    Assert.Equal(AgM938xMarkerEnum.AgM938xMarkerM4, ramp.AlcMarker);
                }
            }
        }

        [Fact]
        public void WaveformHeaderFallsBackForANegativeRateOrScaleAndAnUnknownMarker()
        {
            using (var files = new WaveformFiles())
            using (var d = new FormDriver())
            {
                files.WriteWaveform("Odd", ToneValues, -1.0, 9, 0, 1.0, -5f);
                IAgM938xEx vsg = new AgM938xClass();

                // The loader is called directly on a generator object without Init, so only the
                // header fallbacks are exercised.
                d.Form.loadVsgWaveform(ref vsg, files.Folder, "Odd.WAVEFORM", "Odd");

                AgM938xArb odd = ((AgM938xClass)vsg).Modulation.IQ.Arbs["Odd"];
                // A rate of -1 falls back to 125e6, a scale of -5 percent to 0.9, and an RMS of
                // 1.0 gives -20·log10(1) = 0 dB.
                Assert.Equal(125e6, odd.SampleRate);
                Assert.Equal(0.9, odd.Scale);
                Assert.Equal(0.0, odd.RmsValue);
                // Marker bytes 9 and 0 are outside the known markers and both become None.
                Assert.Equal(AgM938xMarkerEnum.AgM938xMarkerNone, odd.RfMarker);
                Assert.Equal(AgM938xMarkerEnum.AgM938xMarkerNone, odd.AlcMarker);
            }
        }

        [Fact]
        public void SequenceConfigFileCreatesOneAndTwoStepSequencesAndPlayUsesTheirOwnScale()
        {
            using (var files = ToneAndRamp())
            using (var d = new FormDriver())
            {
                d.Init();
                // Tone is loaded onto both generators so that the sequence file can name it beside
                // Init's Example Tone.
                d.Form.LoadWaveforms(d.Form.M9381, "Tone", files.Folder, new System.Collections.ArrayList { "Tone.WAVEFORM", "Tone.WAVEFORM" });
                // "One,Tone,5" gives one step of Tone repeated 5 times; "Two" lists two waveform
                // and repetition pairs.
                d.Picks.Enqueue(files.WriteText("sequences.csv", "One,Tone,5\r\nTwo,Example Tone,3,Tone,7\r\n"));

                d.Click("loadSequencesFromConfigFileButton");

                Assert.Empty(d.Boxes);
                Assert.Equal(new[] { "One", "Two" }, d.Items("sequenceListBox"));
                for (int i = 0; i < 2; i++)
                {
                    // Each sequence gets a trailing "<name>zeros" step played once after the
                    // listed steps.
                    Assert.Equal(new[] { "Tone 5", "Onezeros 1" }, Steps(d.Vsg(i), "One").Select(s => s.Segment + " " + s.Repetitions));
                    Assert.Equal(new[] { "Example Tone 3", "Tone 7", "Twozeros 1" }, Steps(d.Vsg(i), "Two").Select(s => s.Segment + " " + s.Repetitions));
                    // Step3 is the third step of Two, the appended zeros step.
                    Assert.Equal("Step3", d.Vsg(i).Modulation.Sequence.Sequences["Two"].NextStep);
                }

                d.Get<RadioButton>("sequenceRadioButton").Checked = true;
                d.Get<ListBox>("sequenceListBox").SelectedIndex = 0;
                // With the sequence option checked and index 0 ("One") selected, button2 starts
                // that sequence. Generator 1 is expected to use Tone's own 0.75 scale.
                d.Click("button2");
                Assert.Equal("One", d.Vsg(1).Modulation.Playing);
                Assert.Equal(0.75, d.Vsg(1).Modulation.Scale);
            }
        }

        [Fact]
        public void UserWaveformFilesLoadOneFilePerChannelUnderOneNameAndPlay()
        {
            using (var files = ToneAndRamp())
            using (var d = new FormDriver())
            {
                d.Init();
                d.Get<TextBox>("newWaveformNameTextBox").Text = "User Waveform 1";
                // The first pick answers the dialog for generator 0 and the second the dialog for
                // generator 1, so each generator gets a different file under one name.
                d.Picks.Enqueue(files.Folder + "Tone.WAVEFORM");
                d.Picks.Enqueue(files.Folder + "Ramp.bin");

                d.Click("loadWaveformButton");

                Assert.Empty(d.Boxes);
                Assert.Equal(new[] { "Example Tone", "User Waveform 1" }, d.Items("waveformListBox"));
                // The .WAVEFORM file holds four 16-bit values, so the loaded data has four
                // entries; the .bin doubles arrive unchanged.
                Assert.Equal(ToneValues.Length, d.Vsg(0).Modulation.IQ.Arbs["User Waveform 1"].Data.Length);
                Assert.Equal(RampValues, d.Vsg(1).Modulation.IQ.Arbs["User Waveform 1"].Data);
                // Loading a user waveform also starts it playing on both generators.
                Assert.Equal("User Waveform 1", d.Vsg(0).Modulation.Playing);
                Assert.Equal("User Waveform 1", d.Vsg(1).Modulation.Playing);

                // Cancelled dialogs: the error is reported and nothing changes.
                d.Click("loadWaveformButton");
                // No picks are left in the queue, so the dialogs return nothing and exactly one
                // message is expected.
                Assert.Single(d.Boxes);
                Assert.Equal(new[] { "Example Tone", "User Waveform 1" }, d.Items("waveformListBox"));
                Assert.Equal("User Waveform 1", d.Vsg(0).Modulation.Playing);
            }
        }

        [Fact]
        public void SequenceBuilderCreatesOneOrTwoStepSequencesAndRefusesAnEmptyWaveform1()
        {
            using (var d = new FormDriver())
            {
                d.Init();
                var waveform1 = d.Get<ComboBox>("newSeqWf1ComboBox");
                var waveform2 = d.Get<ComboBox>("newSeqWf2ComboBox");
                var name = d.Get<TextBox>("newSequenceNameTextBox");

                // No waveform is selected yet, so the builder refuses and the list keeps only
                // Example Sequence.
                d.Click("createCustomSequenceButton");
                Assert.Equal(new[] { "Please select a waveform before creating a seuqence." }, d.Boxes);
                Assert.Equal(new[] { "Example Sequence" }, d.Items("sequenceListBox"));

                // Clicking the combo box fills it from the loaded waveforms, which after Init is
                // only Example Tone.
                d.Click("newSeqWf1ComboBox");
                Assert.Equal(new object[] { "Example Tone" }, waveform1.Items.Cast<object>());
                waveform1.SelectedIndex = 0;
                name.Text = "Built One";
                d.Get<NumericUpDown>("newSeqWf1RepetitionsControl").Value = 4;
                d.Click("createCustomSequenceButton");

                // The first combo box still holds Example Tone with 4 repetitions, so Built Two
                // gets two steps, 4 and then 9.
                d.Click("newSeqWf2ComboBox");
                waveform2.SelectedIndex = 0;
                name.Text = "Built Two";
                d.Get<NumericUpDown>("newSeqWf2RepetitionsControl").Value = 9;
                d.Click("createCustomSequenceButton");

                // The only message is the first refusal; both builds succeed silently.
                Assert.Single(d.Boxes);
                Assert.Equal(new[] { "Example Sequence", "Built One", "Built Two" }, d.Items("sequenceListBox"));
                for (int i = 0; i < 2; i++)
                {
                    Assert.Equal(new[] { "Example Tone 4", "Built Onezeros 1" }, Steps(d.Vsg(i), "Built One").Select(s => s.Segment + " " + s.Repetitions));
                    Assert.Equal(new[] { "Example Tone 4", "Example Tone 9", "Built Twozeros 1" }, Steps(d.Vsg(i), "Built Two").Select(s => s.Segment + " " + s.Repetitions));
                }
            }
        }

        [Fact]
        public void ShortLoadTakesTheRequestedWindowAndRefusesWfmAndAWindowPastTheEnd()
        {
            using (var files = new WaveformFiles())
            using (var d = new FormDriver())
            {
                // Eight I/Q pairs at 8 Hz: one second.
                short[] values = Enumerable.Range(0, 16).Select(v => (short)(v * 1000)).ToArray();
                // 16 values are 8 I/Q pairs, and at 8 Hz they last exactly 1 second, so time
                // windows map to whole pairs.
                files.WriteWaveform("Count", values, 8, 0, 0, 1.0, 100f);
                files.WriteBin("Count", values.Select(v => (double)v).ToArray(), 8, 0, 0, 0);
                // The .wfm file is empty; only the refusal message for it is checked.
                files.WriteText("Signal.wfm", "");
                IAgM938xEx vsg = new AgM938xClass();
                var arbs = ((AgM938xClass)vsg).Modulation.IQ.Arbs;

                // A 0.5 s window starting at 0.25 s covers pairs 2 to 5, which are values 4 to 11.
                // The result is stored under the given name with "Short" appended.
                d.Form.loadShortVsgWaveform(ref vsg, files.Folder, "Count.WAVEFORM", 0.25, 0.5, "Wave");
                d.Form.loadShortVsgWaveform(ref vsg, files.Folder, "Count.bin", 0.25, 0.5, "Bin");

                Assert.Empty(d.Boxes);
                // Skip(4).Take(8) is that window: .WAVEFORM values are scaled by 1/32768 and .bin
                // values keep their values.
                Assert.Equal(values.Skip(4).Take(8).Select(v => v / 32768.0), arbs["WaveShort"].Data);
                Assert.Equal(values.Skip(4).Take(8).Select(v => (double)v), arbs["BinShort"].Data);

                d.Form.loadShortVsgWaveform(ref vsg, files.Folder, "Signal.wfm", 0, 0.5, "Signal");
                // 0.75 s + 0.5 s = 1.25 s, past the 1 s of data, so both formats refuse.
                d.Form.loadShortVsgWaveform(ref vsg, files.Folder, "Count.WAVEFORM", 0.75, 0.5, "Late");
                d.Form.loadShortVsgWaveform(ref vsg, files.Folder, "Count.bin", 0.75, 0.5, "Late");
                Assert.Equal(new[] { "Can not load short version of Signal Studio Waveform",
                    "Waveform shorter than requested time", "Waveform shorter than requested time" }, d.Boxes);
                // Refused loads add no waveform, so only the two successful short loads exist.
                Assert.Equal(new[] { "BinShort", "WaveShort" }, arbs.Keys.OrderBy(k => k).ToArray());
            }
        }
    }
}
