/*
 * Windows form that drives up to four PXI signal generators and a reference module. It finds the
 * chassis, opens the drivers, loads named waveforms and two- or three-step sequences, starts them
 * on all channels from one shared trigger, and can measure EVM and spectrum through the VSA
 * application. Init runs initHardware, then readGuiControls to push the RF settings, then
 * loadDefaultWaveforms; later control changes call readGuiControls again. numChannels bounds every
 * per-channel loop, and the waveforms and sequences lists mirror what is loaded on the generators.
 * Measure results build up in resultsString and, when logging is on, in CSV rows written by the
 * logging routines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Agilent.AgM938x.Interop;
using Agilent.AgM9300.Interop;
using Agilent.Autobot.Lib;
using Agilent.SA.Vsa;
using Application = System.Windows.Forms.Application;

namespace MIMOTestPlan
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class MIMODemoProgram : Form
	{
        /// <summary>
        /// loggingData gates building CSV rows. When it is false, createHeader, logDataItem,
        /// addResultsFooter and endDutLog leave the row buffers alone, and only the results text
        /// grows.
        /// </summary>
        public bool loggingData = false;
        /// <summary>
        /// generateHeader is raised by createHeader and lowered by endDutLog once the title rows
        /// are written, so column names are gathered during only one pass of the tests.
        /// </summary>
        public bool generateHeader = false;
        /// <summary>
        /// updateResultWindow controls whether logDataItem and nextTest append to resultsString,
        /// the text that measureButton_Click copies into the results box.
        /// </summary>
        public bool updateResultWindow = true;
        /// <summary>
        /// loggingString holds the current CSV data row. It always starts with a comma, so the
        /// first value lands in the second column, under the "Step," title cell.
        /// </summary>
        public StringBuilder loggingString = new StringBuilder();
        /// <summary>
        /// headerString collects one column title per logged value. endDutLog later reuses it as
        /// scratch space for each statistics row.
        /// </summary>
        public StringBuilder headerString = new StringBuilder();
        /// <summary>
        /// testHeaderString and freqHeaderString grow in step with headerString, one cell per
        /// value. They carry the tstName and freqString in force at logging time, so the three
        /// title rows line up column for column.
        /// </summary>
        public StringBuilder testHeaderString = new StringBuilder();
        public StringBuilder freqHeaderString = new StringBuilder();
        /// <summary>
        /// resultsString accumulates the plain text for the results box. Init clears it, and it
        /// otherwise keeps growing across Measure clicks.
        /// </summary>
        public string resultsString;
        /// <summary>
        /// tstName is set by measEVM and copied into the test-name title row for every value and
        /// time column logged afterwards.
        /// </summary>
        public string tstName;
        /// <summary>
        /// freqString is copied into the frequency title row for each logged value; a null value
        /// appends as empty text.
        /// </summary>
        public string freqString;
        /// <summary>
        /// testIndex is only advanced by nextTest.
        /// </summary>
        public int testIndex = 0;
        /// <summary>
        /// dutCount is the repetition count given to createHeader. endDutLog uses it to set the
        /// last row that the statistics formulas cover.
        /// </summary>
        private int dutCount = 0;

		/// <summary>
		/// logFile is opened by openDataLog and written by logLine. logLine and closeDataLog use it
		/// with no null check, so openDataLog must run first.
		/// </summary>
		private System.IO.TextWriter logFile;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// sw times a whole Measure click, and sw2 times each step inside measSEM. Each is reset
        /// and started before every use.
        /// </summary>
        private Stopwatch sw = new Stopwatch();
        private Stopwatch sw2 = new Stopwatch();
        /// <summary>
        /// Holds one driver object per channel slot. initHardware creates only the first
        /// numChannels entries, closePxiHardware sets them back to null, and every per-channel loop
        /// stops at numChannels.
        /// </summary>
        public IAgM938xEx[] M9381 = new IAgM938xEx[4];
        /// <summary>
        /// vsa stays null unless initHardware runs with the VSA option checked.
        /// </summary>
        private Agilent.SA.Vsa.Application vsa = null;
        /// <summary>
        /// vsaIsCreated records whether this program started the VSA application, so
        /// closePxiHardware quits the application only in that case.
        /// </summary>
        private bool vsaIsCreated = false;
        /// <summary>
        /// use89600VSA is copied from its check box once, in initHardware. measEVM, measSEM,
        /// enableDisplay and closePxiHardware skip all VSA work when it is false.
        /// </summary>
        public bool use89600VSA = false;
        /// <summary>
        /// numChannels is 0 until Init. Init takes it from the channel control, and the chassis
        /// scan may then replace it with the number of generators found. Close sets it back to 0,
        /// which turns every per-channel loop into a no-op.
        /// </summary>
        public int numChannels = 0;
        public bool simulateHardware = false;

        /// <summary>
        /// These are default resource names. Init copies the text boxes into this array, and the
        /// chassis scan then replaces entries with the addresses it finds.
        /// </summary>
        public string[] M9381resource = new string[4] { "M9381Chan1", "M9381Chan2", "M9381Chan3", "M9381Chan4" };
		public string M9300resource = "M9300";
        /// <summary>
        /// sourceExtTrig, sourceALCTrig and referenceListenTrig are per-source trigger lines filled
        /// by the chassis scan and indexed like M9381. initHardware casts them to driver enums when
        /// it adds routing hints and configures external triggers.
        /// </summary>
        public int[] sourceExtTrig = new int[4];
        public int[] sourceALCTrig = new int[4];
        public int[] referenceListenTrig = new int[4];
        public string examplesDirectory = @"C:\Program Files (x86)\Agilent\M938x\Example Waveforms\";
        public string applicationDirectory = Application.StartupPath + @"\";

        /// <summary>
        /// arbSampleRate, arbRmsValue and arbScale are overwritten by each .WAVEFORM or .bin load
        /// and passed to the upload. A .bin load reads no scale, so it uploads whatever arbScale
        /// holds: 0.5 at start, or the value from the last .WAVEFORM load.
        /// </summary>
        public double arbSampleRate = 0.0;
        public double arbRmsValue = 0.0;
        public double arbScale = 0.5;
        public AgM938xMarkerEnum rfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
        public AgM938xMarkerEnum alcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
        /// <summary>
        /// mAmplitude and mFrequency hold the channel 1 level and frequency last seen by
        /// readGuiControls. They start equal to the designer defaults (-2 dBm and 5200 MHz), so the
        /// first user change yields a true step for tracking.
        /// </summary>
        public double mAmplitude = -2.0;
        public double mFrequency = 5200.0;
        public double rfLevelOffset = 0.0;
        public double scaleFactorOffset = 1.0;
        /// <summary>
        /// mInitComplete is set only when every Init step succeeds, and closePxiHardware clears it.
        /// The Monitor and Play Waveform buttons do nothing while it is false.
        /// </summary>
        public bool mInitComplete = false;
        /// <summary>
        /// mWaveformHandle holds the name of the arb that playWaveform last read from the waveform
        /// list.
        /// </summary>
        public string mWaveformHandle = "WF1";
        public double[] spectrumData = new double[53];
        private Stopwatch sw1 = new Stopwatch();
        /// <summary>
        /// M9300 is created in initHardware; playWaveform uses it to fire the single trigger pulse
        /// that starts all channels.
        /// </summary>
        public IAgM9300Ex M9300;
        /// <summary>
        /// triggerToSource is the backplane trigger reported by the chassis scan; playWaveform adds
        /// 2 to it before casting it to the trigger destination enum. It stays 0 when the reference
        /// reports no backplane trigger.
        /// </summary>
        public int triggerToSource;

        private Label label1;
        private TextBox vsg1ResourceStringBox;
        private Button closeButton;
        private Button monitorButton;
        private Button initButton;
        private OpenFileDialog openFileDialog1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel errorStatusLabel;
        private ToolStripStatusLabel testStatusLabel;
        private CheckBox simulateBox;
        private TextBox vsg2ResourceStringBox;
        private Label label9;
        private TextBox referenceResourceStringBox;
        private Label label12;
        private TextBox chassisResourceStringBox;
        private Label chassisVSGResourceLabel;
        private TextBox vsg3ResourceStringBox;
        private Label label6;
        private TextBox vsg4ResourceStringBox;
        private Label label7;
        private Label label21;
        internal NumericUpDown numChannelsControl;
        private TextBox chassisVSAResourceStringBox;
        private Label chassisVSAResourceLabel;
        internal CheckBox vsaChassisEnableCheckBox;
        private TabPage testSettingsPage;
        private GroupBox groupBox3;
        private Label label22;
        private TextBox wfFileChan4Box;
        private Label label17;
        private TextBox wfFileChan3Box;
        private Label label5;
        private TextBox wfFileChan1Box;
        private Label label19;
        private TextBox wfFileChan2Box;
        private Button loadWaveformButton;
        private Button button2;
        private GroupBox groupBox2;
        private RadioButton sequenceRadioButton;
        private RadioButton continuousRadioButton;
        internal GroupBox AnalogBox;
        internal CheckBox trackAmplitudeChangesCheckBox;
        internal Label label26;
        internal NumericUpDown AmpCh4_dBmControl;
        internal Label label27;
        internal Label label24;
        internal NumericUpDown AmpCh2_dBmControl;
        internal Label label25;
        internal Label label13;
        internal NumericUpDown AmpCh3_dBmControl;
        internal Label label23;
        internal Label label4;
        internal Label label15;
        internal Label label16;
        internal NumericUpDown Freq4MHzControl;
        internal Label label11;
        internal Label label14;
        internal CheckBox pulseBlankingEnableCheckBox;
        internal NumericUpDown Freq3MHzControl;
        internal Label label8;
        internal Label label10;
        internal NumericUpDown Freq2MHzControl;
        internal NumericUpDown Amp_dBmControl;
        internal Label Frequency;
        internal CheckBox ModEnableControl;
        internal NumericUpDown FreqMHzControl;
        internal CheckBox RfEnableControl;
        internal Label Label2;
        internal Label Label3;
        private TabPage measurementPage;
        private Label label28;
        private TextBox resultsBox;
        private CheckBox vsaDisplayEnableCheckBox;
        private Button button1;
        private TabPage hwConfigPage;
        private Label label29;
        private CheckBox useVSACheckBox;
        private TextBox hardwareDetailsTextBox;
        private TabControl tabControl1;
        private ListBox waveformListBox;
        private Label label18;
        private ListBox sequenceListBox;
        private Label label30;
        private ListBox listBox2;
        private Label label31;
        private GroupBox groupBox1;
        private Label label32;
        private TextBox newWaveformNameTextBox;
        internal Label label37;
        private ComboBox newSeqWf2ComboBox;
        internal Label label36;
        private ComboBox newSeqWf1ComboBox;
        private Button createCustomSequenceButton;
        private Label label35;
        private TextBox newSequenceNameTextBox;
        internal Label label34;
        internal NumericUpDown newSeqWf1RepetitionsControl;
        internal Label label33;
        internal NumericUpDown newSeqWf2RepetitionsControl;
        private Button loadWaveformConfigFileButton;
        private Button loadSequencesFromConfigFileButton;
        internal CheckBox trackFrequencyChangesCheckBox;
        /// <summary>
        /// seqRMSValues and seqScaleValues get one entry per sequence built, added only for channel
        /// 1's generator, in the same order as sequences. playWaveform indexes them by the position
        /// in the sequence list.
        /// </summary>
        private ArrayList seqRMSValues = new ArrayList();
        private ArrayList seqScaleValues = new ArrayList();

        /// <summary>
        /// waveforms and sequences mirror the named arbs and sequences loaded onto the generators.
        /// initHardware creates them, and they must exist before any load or reset walks them.
        /// </summary>
        private ArrayList waveforms;
        private ArrayList sequences;

		public MIMODemoProgram()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// numChannels is still 0 here, so the setupForNumChannels call at the end disables the
			// resource boxes for channels 2 to 4 until Init sets a real count.
			vsg1ResourceStringBox.Text = M9381resource[0];
			vsg2ResourceStringBox.Text = M9381resource[1];
			vsg3ResourceStringBox.Text = M9381resource[2];
            vsg4ResourceStringBox.Text = M9381resource[3];
			referenceResourceStringBox.Text = M9300resource;
            useVSACheckBox.Enabled = true;
            closeButton.Enabled = false;
            loadWaveformButton.Enabled = false;
            // Tracking starts on, so the per-channel level controls stay disabled and follow
            // channel 1 through readGuiControls.
            trackAmplitudeChangesCheckBox.Checked = true;
            continuousRadioButton.Checked = true;
            // Only one of the two lists is enabled at a time, matching the selected playback mode;
            // playbackModeChanged keeps this in step later.
            waveformListBox.Enabled = true;
            sequenceListBox.Enabled = false;

            setupForNumChannels();
		}


		/// <summary>
		/// Enables a resource box only for channels that exist: with numChannels 2, box 2 is on and
		/// boxes 3 and 4 are off. It reads the numChannels field, not the channel control, so the
		/// control's value matters only after Init copies it.
		/// </summary>
		private void setupForNumChannels()
		{
			if ( numChannels > 1 )
				vsg2ResourceStringBox.Enabled = true;
			else
				vsg2ResourceStringBox.Enabled = false;
			if (numChannels > 2)
				vsg3ResourceStringBox.Enabled = true;
			else
				vsg3ResourceStringBox.Enabled = false;
			if (numChannels > 3)
				vsg4ResourceStringBox.Enabled = true;
			else
				vsg4ResourceStringBox.Enabled = false;
            // Per-channel level controls are editable only when tracking is off. With tracking on,
            // readGuiControls moves them by the channel 1 step instead.
            if ( !trackAmplitudeChangesCheckBox.Checked )
            {
                if (numChannels > 1)
                    AmpCh2_dBmControl.Enabled = true;
                else
                    AmpCh2_dBmControl.Enabled = false;
                if (numChannels > 2)
                    AmpCh3_dBmControl.Enabled = true;
                else
                    AmpCh3_dBmControl.Enabled = false;
                if (numChannels > 3)
                    AmpCh4_dBmControl.Enabled = true;
                else
                    AmpCh4_dBmControl.Enabled = false;
            }
            else
            {
                AmpCh2_dBmControl.Enabled = false;
                AmpCh3_dBmControl.Enabled = false;
                AmpCh4_dBmControl.Enabled = false;
            }
		}
		#region Logging Routines
		/// <summary>
		/// Opens the CSV log and replaces any existing file of that name, since append is false.
		/// </summary>
		public void openDataLog(string filePath, string fileName)
		{
			string fullFileName = System.IO.Path.Combine(filePath,fileName);
			try
			{
				logFile = new System.IO.StreamWriter(fullFileName, false);
			}
			catch (Exception ex)
			{
				// The message box blocks until it is dismissed, which allows the file to be
				// released before the single retry. A second failure is not caught here and
				// reaches the caller.
				MessageBox.Show(ex.Message + Environment.NewLine + "Is Log File open in Excel?");
				logFile = new System.IO.StreamWriter(fullFileName, false);
			}
		}
		/// <summary>
		/// Starts a new log. It clears the row and title buffers, seeds each with its first cell,
		/// and raises generateHeader so the next pass of logging collects column titles. numReps is
		/// stored even when logging is off.
		/// </summary>
		public void createHeader(int numReps)
		{
			if (loggingData)
			{
				loggingString.Remove(0, loggingString.Length);
                // The leading comma keeps each data row aligned under the "Step," first title
                // cell.
                loggingString.Append(",");
				generateHeader = true;
                headerString.Remove(0, headerString.Length);
                testHeaderString.Remove(0, testHeaderString.Length);
                freqHeaderString.Remove(0, freqHeaderString.Length);
                testHeaderString.Append("Test,");
                freqHeaderString.Append("Freq (MHz),");
                headerString.Append("Step,");
			}
			dutCount = numReps;
		}
		/// <summary>
		/// Logs parallel arrays item by item. All four arrays must be at least as long as
		/// dataNames, or the indexing throws.
		/// </summary>
		public void logDataItems(string[] dataNames, string[] unitNames, string[] numFormats, double[] dataValues)
		{
			for (int count = 0; count < dataNames.Length; count++)
			{
				logDataItem(dataNames[count], unitNames[count], numFormats[count], dataValues[count]);
			}
		}
		/// <summary>
		/// Writes one value to up to three places, each gated by its own flag: a text line in
		/// resultsString, a title cell in each title row, and a value cell in the CSV row. The same
		/// numFormat serves text and CSV, so "0.00" turns 3.14159 into 3.14 in both.
		/// </summary>
		private void logDataItem(string dataName, string unitName, string numFormat, double dataValue)
		{
			if (updateResultWindow)
				resultsString = resultsString + dataName + "     " + dataValue.ToString(numFormat) + " " + unitName + Environment.NewLine;
			if (generateHeader)
            {
				headerString.Append(dataName + ",");
                freqHeaderString.Append(freqString + ",");
                testHeaderString.Append(tstName + ",");
            }

			if (loggingData)
				loggingString.Append(dataValue.ToString(numFormat) + ",");
		}
		/// <summary>
		/// Writes the text as given with no newline added; callers append Environment.NewLine
		/// themselves.
		/// </summary>
		public void logLine(string dataLine)
		{
			logFile.Write(dataLine);
		}

		public void closeDataLog()
		{
			logFile.Close();
		}
		public void addResultsHeader(string testName)
		{
			resultsString = resultsString + Environment.NewLine + testName + ":" + Environment.NewLine;
		}
		/// <summary>
		/// Besides the elapsed-time text, adds a time cell and an empty cell to the CSV row, plus
		/// matching "Time" and blank titles, so each test block ends with two columns. measSEM
		/// calls this after every step, so each step adds its own pair.
		/// </summary>
		public void addResultsFooter(string testName, long testTime_ms)
		{
			resultsString = resultsString + Environment.NewLine + testName + " Elapsed Time:  " + testTime_ms.ToString() + Environment.NewLine + Environment.NewLine;
			if (loggingData)
				loggingString.Append(testTime_ms.ToString() + ",,");
            if (generateHeader)
            {
                headerString.Append("Time,,");
                testHeaderString.Append(tstName + ",,");
                freqHeaderString.Append(",,");
            }
		}
        /// <summary>
        /// Counts tests and, when the results window is updated, separates the next test's text
        /// with a blank line.
        /// </summary>
        public void nextTest()
        {
            testIndex++;
            if (updateResultWindow)
                resultsString += Environment.NewLine;
        }

		/// <summary>
		/// Finishes one DUT's row. The first call after createHeader also writes the three title
		/// rows and five spreadsheet formula rows; later calls write only the data row.
		/// </summary>
		public void endDutLog()
		{
			if (loggingData)
			{
				if (generateHeader)
				{
                    testHeaderString.Append(Environment.NewLine);
                    logLine(testHeaderString.ToString());
                    freqHeaderString.Append(Environment.NewLine);
                    logLine(freqHeaderString.ToString());
					headerString.Append(Environment.NewLine);
					logLine(headerString.ToString());
					generateHeader = false;

					// Splitting the finished title row gives one entry per cell plus a trailing
					// entry holding the newline, and numHeaders leaves that entry out. For
					// "Step,EVM,Time,," plus a newline, the split has five entries and numHeaders
					// is 4.
					string[] strings = headerString.ToString().Split(",".ToCharArray());
					int numHeaders = strings.Length - 1;
					headerString.Remove(0, headerString.Length);
					// Builds spreadsheet column letters for each cell index: A to Z, then AA to
					// ZZ, then AAA onward. Tracing it: index 25 gives Z, then countTemp1 wraps to
					// 0 and count1 becomes 0, so index 26 gives AA and index 52 gives BA.
					string[] alpha = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
					string[] alpha2 = new string[numHeaders];
					int count0 = -1;
					int count1 = -1;
					int countTemp1 = 0;
					int countTemp2 = 0;
					for (int count = 0; count < numHeaders; count++)
					{
						if (count1 < 0)
							alpha2[countTemp2] = alpha[countTemp1];
						else
						{
							if (count0 < 0)
								alpha2[countTemp2] = alpha[count1] + alpha[countTemp1];
							else
								alpha2[countTemp2] = alpha[count0] + alpha[count1] + alpha[countTemp1];
						}
						countTemp1++;
						if (countTemp1 >= alpha.Length)
						{
							countTemp1 = 0;
							count1++;
						}
						// When the second letter runs past Z, it resets and count0 starts a
						// leading third letter, so index 702 gives AAA.
						if (count1 >= alpha.Length)
						{
							countTemp1 = 0;
							count1 = 0;
							count0++;
						}
						countTemp2++;
					}
					// The file layout is row 1 test names, row 2 frequencies, row 3 titles, rows 4
					// to 8 the five statistics, and data from row 9. headerOffset is that first
					// data row: 4 plus the five statistic rows.
					string[] textStrings = new string[] { "MAX", "MIN", "AVERAGE", "STDEV", "RANGE" };
					int headerOffset = 4 + textStrings.Length;
					// dataBeginning is the last row each formula covers. With dutCount 3, a column
					// C formula reads C9:C12.
					int dataBeginning = headerOffset + dutCount;
					foreach (string st in textStrings)
					{
						headerString.Append(st + ",");
						// Column 0 ("Step") and the final cell are skipped. Empty titles, such as
						// the blank after each Time cell, get an empty cell so the formulas stay
						// in their columns.
						for (int count = 1; count < numHeaders - 1; count++)
						{
							if (strings[count] == "")
								headerString.Append(",");
							else
							{
								// RANGE is written as the MAX row minus the MIN row, for example
								// =C4-C5, rather than as its own function.
								if (st != "RANGE")
									headerString.Append("=" + st + "(" + alpha2[count] + headerOffset.ToString() + ":" + alpha2[count] + dataBeginning.ToString() + "),");
								else
									headerString.Append("=" + alpha2[count] + "4-" + alpha2[count] + "5,");

							}
								
						}
						headerString.Append(Environment.NewLine);
						logLine(headerString.ToString());
						headerString.Remove(0, headerString.Length);
					}
				}
				// Every call writes the data row and then reseeds it with the leading comma for
				// the next DUT.
				loggingString.Append(Environment.NewLine);
				logLine(loggingString.ToString());
				loggingString.Remove(0, loggingString.Length);
				loggingString.Append(",");
			}
		}
		#endregion
        /// <summary>
        /// Writes one value per line with two decimals, replacing any existing file of that name.
        /// </summary>
        private void WriteArray(string filePath, string fileName, double[] dataArray)
        {

			string fullFileName = System.IO.Path.Combine(filePath,fileName);
            System.IO.StreamWriter outputFile = new System.IO.StreamWriter(fullFileName, false);
            for (int count = 0; count < dataArray.Length; count++)
            {
                outputFile.WriteLine(dataArray[count].ToString("0.00"));
            }
            outputFile.Close();
        }
        /// <summary>
        /// Writes a tab-separated header, then one I/Q pair per line, from an array interleaved as
        /// I, Q, I, Q. XDelta is the sample period, so 1e8 samples/s gives 1E-08. The loop reads
        /// count+1, so an odd-length array throws on its last pair.
        /// </summary>
        private void Write89600file(string filePath, string fileName, double[] dataArray, double centerFreq, double sampleRate)
        {
			string fullFileName = System.IO.Path.Combine(filePath,fileName);
			
			System.IO.StreamWriter outputFile = new System.IO.StreamWriter(fullFileName, false);
            outputFile.WriteLine("InputCenter" + "\t" + centerFreq.ToString());
            outputFile.WriteLine("InputZoom" + "\t" + "TRUE");
            outputFile.WriteLine("InputRefImped" + "\t" + "50.0");
            outputFile.WriteLine("XStart" + "\t" + "0.0");
            outputFile.WriteLine("XDelta" + "\t" + (1.0/sampleRate).ToString());
            outputFile.WriteLine("YScale" + "\t" + "1.0");
            for (int count = 0; count < dataArray.Length; count+=2)
            {
                outputFile.WriteLine(dataArray[count].ToString("0.000000") + "\t" + dataArray[count+1].ToString("0.000000"));
            }

            outputFile.Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is non-null only when the designer added container components; they are
			// disposed only on the disposing path.
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.vsg1ResourceStringBox = new TextBox();
            this.label1 = new Label();
            this.closeButton = new Button();
            this.monitorButton = new Button();
            this.initButton = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.statusStrip1 = new StatusStrip();
            this.errorStatusLabel = new ToolStripStatusLabel();
            this.testStatusLabel = new ToolStripStatusLabel();
            this.simulateBox = new CheckBox();
            this.vsg2ResourceStringBox = new TextBox();
            this.label9 = new Label();
            this.referenceResourceStringBox = new TextBox();
            this.label12 = new Label();
            this.chassisResourceStringBox = new TextBox();
            this.chassisVSGResourceLabel = new Label();
            this.vsg3ResourceStringBox = new TextBox();
            this.label6 = new Label();
            this.vsg4ResourceStringBox = new TextBox();
            this.label7 = new Label();
            this.vsaChassisEnableCheckBox = new CheckBox();
            this.chassisVSAResourceStringBox = new TextBox();
            this.chassisVSAResourceLabel = new Label();
            this.label21 = new Label();
            this.numChannelsControl = new NumericUpDown();
            this.testSettingsPage = new TabPage();
            this.loadSequencesFromConfigFileButton = new Button();
            this.loadWaveformConfigFileButton = new Button();
            this.groupBox1 = new GroupBox();
            this.label37 = new Label();
            this.newSeqWf2ComboBox = new ComboBox();
            this.label36 = new Label();
            this.newSeqWf1ComboBox = new ComboBox();
            this.createCustomSequenceButton = new Button();
            this.label35 = new Label();
            this.newSequenceNameTextBox = new TextBox();
            this.label34 = new Label();
            this.newSeqWf1RepetitionsControl = new NumericUpDown();
            this.label33 = new Label();
            this.newSeqWf2RepetitionsControl = new NumericUpDown();
            this.groupBox3 = new GroupBox();
            this.label32 = new Label();
            this.newWaveformNameTextBox = new TextBox();
            this.label22 = new Label();
            this.wfFileChan4Box = new TextBox();
            this.label17 = new Label();
            this.wfFileChan3Box = new TextBox();
            this.label5 = new Label();
            this.wfFileChan1Box = new TextBox();
            this.label19 = new Label();
            this.wfFileChan2Box = new TextBox();
            this.loadWaveformButton = new Button();
            this.AnalogBox = new GroupBox();
            this.trackAmplitudeChangesCheckBox = new CheckBox();
            this.label26 = new Label();
            this.AmpCh4_dBmControl = new NumericUpDown();
            this.label27 = new Label();
            this.label24 = new Label();
            this.AmpCh2_dBmControl = new NumericUpDown();
            this.label25 = new Label();
            this.label13 = new Label();
            this.AmpCh3_dBmControl = new NumericUpDown();
            this.label23 = new Label();
            this.label4 = new Label();
            this.label15 = new Label();
            this.label16 = new Label();
            this.Freq4MHzControl = new NumericUpDown();
            this.label11 = new Label();
            this.label14 = new Label();
            this.pulseBlankingEnableCheckBox = new CheckBox();
            this.Freq3MHzControl = new NumericUpDown();
            this.label8 = new Label();
            this.label10 = new Label();
            this.Freq2MHzControl = new NumericUpDown();
            this.Amp_dBmControl = new NumericUpDown();
            this.Frequency = new Label();
            this.ModEnableControl = new CheckBox();
            this.FreqMHzControl = new NumericUpDown();
            this.RfEnableControl = new CheckBox();
            this.Label2 = new Label();
            this.Label3 = new Label();
            this.groupBox2 = new GroupBox();
            this.sequenceRadioButton = new RadioButton();
            this.continuousRadioButton = new RadioButton();
            this.button2 = new Button();
            this.measurementPage = new TabPage();
            this.label28 = new Label();
            this.resultsBox = new TextBox();
            this.vsaDisplayEnableCheckBox = new CheckBox();
            this.button1 = new Button();
            this.hwConfigPage = new TabPage();
            this.label29 = new Label();
            this.useVSACheckBox = new CheckBox();
            this.hardwareDetailsTextBox = new TextBox();
            this.tabControl1 = new TabControl();
            this.waveformListBox = new ListBox();
            this.label18 = new Label();
            this.sequenceListBox = new ListBox();
            this.label30 = new Label();
            this.listBox2 = new ListBox();
            this.label31 = new Label();
            this.trackFrequencyChangesCheckBox = new CheckBox();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numChannelsControl)).BeginInit();
            this.testSettingsPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newSeqWf1RepetitionsControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newSeqWf2RepetitionsControl)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.AnalogBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AmpCh4_dBmControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmpCh2_dBmControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmpCh3_dBmControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq4MHzControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq3MHzControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq2MHzControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Amp_dBmControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreqMHzControl)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.measurementPage.SuspendLayout();
            this.hwConfigPage.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vsg1ResourceStringBox
            // 
            this.vsg1ResourceStringBox.Location = new System.Drawing.Point(980, 218);
            this.vsg1ResourceStringBox.Multiline = true;
            this.vsg1ResourceStringBox.Name = "vsg1ResourceStringBox";
            this.vsg1ResourceStringBox.Size = new System.Drawing.Size(224, 34);
            this.vsg1ResourceStringBox.TabIndex = 3;
            this.vsg1ResourceStringBox.Text = "M9381Chan1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(983, 200);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(160, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "M9381A VSG 1 Resource String";
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(135, 15);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(56, 23);
            this.closeButton.TabIndex = 9;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // monitorButton
            // 
            this.monitorButton.Location = new System.Drawing.Point(208, 15);
            this.monitorButton.Name = "monitorButton";
            this.monitorButton.Size = new System.Drawing.Size(58, 23);
            this.monitorButton.TabIndex = 10;
            this.monitorButton.Text = "Monitor";
            this.monitorButton.UseVisualStyleBackColor = true;
            this.monitorButton.Click += new System.EventHandler(this.monitorButton_Click);
            // 
            // initButton
            // 
            this.initButton.Location = new System.Drawing.Point(60, 15);
            this.initButton.Name = "initButton";
            this.initButton.Size = new System.Drawing.Size(58, 23);
            this.initButton.TabIndex = 8;
            this.initButton.Text = "Init";
            this.initButton.UseVisualStyleBackColor = true;
            this.initButton.Click += new System.EventHandler(this.initButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.errorStatusLabel,
            this.testStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(885, 22);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // errorStatusLabel
            // 
            this.errorStatusLabel.Name = "errorStatusLabel";
            this.errorStatusLabel.Size = new System.Drawing.Size(51, 17);
            this.errorStatusLabel.Text = "No Error";
            // 
            // testStatusLabel
            // 
            this.testStatusLabel.Name = "testStatusLabel";
            this.testStatusLabel.Size = new System.Drawing.Size(95, 17);
            this.testStatusLabel.Text = "Press Init to Start";
            // 
            // simulateBox
            // 
            this.simulateBox.AutoSize = true;
            this.simulateBox.Location = new System.Drawing.Point(60, 46);
            this.simulateBox.Name = "simulateBox";
            this.simulateBox.Size = new System.Drawing.Size(121, 17);
            this.simulateBox.TabIndex = 75;
            this.simulateBox.Text = "Simulated Hardware";
            this.simulateBox.UseVisualStyleBackColor = true;
            // 
            // vsg2ResourceStringBox
            // 
            this.vsg2ResourceStringBox.Location = new System.Drawing.Point(979, 280);
            this.vsg2ResourceStringBox.Multiline = true;
            this.vsg2ResourceStringBox.Name = "vsg2ResourceStringBox";
            this.vsg2ResourceStringBox.Size = new System.Drawing.Size(224, 42);
            this.vsg2ResourceStringBox.TabIndex = 82;
            this.vsg2ResourceStringBox.Text = "M9381Chan2";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(982, 264);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(160, 13);
            this.label9.TabIndex = 83;
            this.label9.Text = "M9381A VSG 2 Resource String";
            // 
            // referenceResourceStringBox
            // 
            this.referenceResourceStringBox.Location = new System.Drawing.Point(980, 163);
            this.referenceResourceStringBox.Multiline = true;
            this.referenceResourceStringBox.Name = "referenceResourceStringBox";
            this.referenceResourceStringBox.Size = new System.Drawing.Size(223, 29);
            this.referenceResourceStringBox.TabIndex = 84;
            this.referenceResourceStringBox.TextChanged += new System.EventHandler(this.M9300ResourceStringBox_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(977, 147);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(179, 13);
            this.label12.TabIndex = 85;
            this.label12.Text = "M9300A Reference Resource String";
            // 
            // chassisResourceStringBox
            // 
            this.chassisResourceStringBox.Location = new System.Drawing.Point(977, 463);
            this.chassisResourceStringBox.Multiline = true;
            this.chassisResourceStringBox.Name = "chassisResourceStringBox";
            this.chassisResourceStringBox.Size = new System.Drawing.Size(224, 23);
            this.chassisResourceStringBox.TabIndex = 86;
            // 
            // chassisVSGResourceLabel
            // 
            this.chassisVSGResourceLabel.AutoSize = true;
            this.chassisVSGResourceLabel.Location = new System.Drawing.Point(980, 445);
            this.chassisVSGResourceLabel.Name = "chassisVSGResourceLabel";
            this.chassisVSGResourceLabel.Size = new System.Drawing.Size(165, 13);
            this.chassisVSGResourceLabel.TabIndex = 87;
            this.chassisVSGResourceLabel.Text = "M9018A Chassis Resource String";
            // 
            // vsg3ResourceStringBox
            // 
            this.vsg3ResourceStringBox.Enabled = false;
            this.vsg3ResourceStringBox.Location = new System.Drawing.Point(979, 343);
            this.vsg3ResourceStringBox.Multiline = true;
            this.vsg3ResourceStringBox.Name = "vsg3ResourceStringBox";
            this.vsg3ResourceStringBox.Size = new System.Drawing.Size(224, 29);
            this.vsg3ResourceStringBox.TabIndex = 92;
            this.vsg3ResourceStringBox.Text = "M9381Chan3";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(982, 327);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(160, 13);
            this.label6.TabIndex = 93;
            this.label6.Text = "M9381A VSG 3 Resource String";
            // 
            // vsg4ResourceStringBox
            // 
            this.vsg4ResourceStringBox.Enabled = false;
            this.vsg4ResourceStringBox.Location = new System.Drawing.Point(977, 394);
            this.vsg4ResourceStringBox.Multiline = true;
            this.vsg4ResourceStringBox.Name = "vsg4ResourceStringBox";
            this.vsg4ResourceStringBox.Size = new System.Drawing.Size(224, 32);
            this.vsg4ResourceStringBox.TabIndex = 94;
            this.vsg4ResourceStringBox.Text = "M9381Chan4";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(980, 378);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(160, 13);
            this.label7.TabIndex = 95;
            this.label7.Text = "M9381A VSG 4 Resource String";
            // 
            // vsaChassisEnableCheckBox
            // 
            this.vsaChassisEnableCheckBox.AutoSize = true;
            this.vsaChassisEnableCheckBox.Checked = true;
            this.vsaChassisEnableCheckBox.CheckState = CheckState.Checked;
            this.vsaChassisEnableCheckBox.Location = new System.Drawing.Point(986, 508);
            this.vsaChassisEnableCheckBox.Name = "vsaChassisEnableCheckBox";
            this.vsaChassisEnableCheckBox.Size = new System.Drawing.Size(122, 17);
            this.vsaChassisEnableCheckBox.TabIndex = 90;
            this.vsaChassisEnableCheckBox.Text = "Enable VSA Chassis";
            this.vsaChassisEnableCheckBox.UseVisualStyleBackColor = true;
            this.vsaChassisEnableCheckBox.Click += new System.EventHandler(this.vsaEnableChanged);
            // 
            // chassisVSAResourceStringBox
            // 
            this.chassisVSAResourceStringBox.Location = new System.Drawing.Point(977, 556);
            this.chassisVSAResourceStringBox.Multiline = true;
            this.chassisVSAResourceStringBox.Name = "chassisVSAResourceStringBox";
            this.chassisVSAResourceStringBox.Size = new System.Drawing.Size(224, 23);
            this.chassisVSAResourceStringBox.TabIndex = 103;
            // 
            // chassisVSAResourceLabel
            // 
            this.chassisVSAResourceLabel.AutoSize = true;
            this.chassisVSAResourceLabel.Location = new System.Drawing.Point(980, 538);
            this.chassisVSAResourceLabel.Name = "chassisVSAResourceLabel";
            this.chassisVSAResourceLabel.Size = new System.Drawing.Size(189, 13);
            this.chassisVSAResourceLabel.TabIndex = 104;
            this.chassisVSAResourceLabel.Text = "M9018A VSA Chassis Resource String";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(977, 82);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(103, 13);
            this.label21.TabIndex = 102;
            this.label21.Text = "Number of Channels";
            // 
            // numChannelsControl
            // 
            this.numChannelsControl.Location = new System.Drawing.Point(979, 98);
            this.numChannelsControl.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numChannelsControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numChannelsControl.Name = "numChannelsControl";
            this.numChannelsControl.Size = new System.Drawing.Size(76, 20);
            this.numChannelsControl.TabIndex = 90;
            this.numChannelsControl.ThousandsSeparator = true;
            this.numChannelsControl.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.numChannelsControl.ValueChanged += new System.EventHandler(this.numChannelsChanged);
            // 
            // testSettingsPage
            // 
            this.testSettingsPage.Controls.Add(this.loadSequencesFromConfigFileButton);
            this.testSettingsPage.Controls.Add(this.loadWaveformConfigFileButton);
            this.testSettingsPage.Controls.Add(this.groupBox1);
            this.testSettingsPage.Controls.Add(this.groupBox3);
            this.testSettingsPage.Controls.Add(this.AnalogBox);
            this.testSettingsPage.Location = new System.Drawing.Point(4, 22);
            this.testSettingsPage.Name = "testSettingsPage";
            this.testSettingsPage.Padding = new Padding(3);
            this.testSettingsPage.Size = new System.Drawing.Size(648, 637);
            this.testSettingsPage.TabIndex = 2;
            this.testSettingsPage.Text = "Rx Test Settings";
            this.testSettingsPage.UseVisualStyleBackColor = true;
            // 
            // loadSequencesFromConfigFileButton
            // 
            this.loadSequencesFromConfigFileButton.Location = new System.Drawing.Point(189, 579);
            this.loadSequencesFromConfigFileButton.Name = "loadSequencesFromConfigFileButton";
            this.loadSequencesFromConfigFileButton.Size = new System.Drawing.Size(106, 45);
            this.loadSequencesFromConfigFileButton.TabIndex = 103;
            this.loadSequencesFromConfigFileButton.Text = "Load Sequences From Config File";
            this.loadSequencesFromConfigFileButton.UseVisualStyleBackColor = true;
            this.loadSequencesFromConfigFileButton.Click += new System.EventHandler(this.loadSequencesFromConfigFileClicked);
            // 
            // loadWaveformConfigFileButton
            // 
            this.loadWaveformConfigFileButton.Location = new System.Drawing.Point(65, 579);
            this.loadWaveformConfigFileButton.Name = "loadWaveformConfigFileButton";
            this.loadWaveformConfigFileButton.Size = new System.Drawing.Size(106, 45);
            this.loadWaveformConfigFileButton.TabIndex = 102;
            this.loadWaveformConfigFileButton.Text = "Load Waveforms From Config File";
            this.loadWaveformConfigFileButton.UseVisualStyleBackColor = true;
            this.loadWaveformConfigFileButton.Click += new System.EventHandler(this.loadWaveformsFromConfigFileButtonClicked);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label37);
            this.groupBox1.Controls.Add(this.newSeqWf2ComboBox);
            this.groupBox1.Controls.Add(this.label36);
            this.groupBox1.Controls.Add(this.newSeqWf1ComboBox);
            this.groupBox1.Controls.Add(this.createCustomSequenceButton);
            this.groupBox1.Controls.Add(this.label35);
            this.groupBox1.Controls.Add(this.newSequenceNameTextBox);
            this.groupBox1.Controls.Add(this.label34);
            this.groupBox1.Controls.Add(this.newSeqWf1RepetitionsControl);
            this.groupBox1.Controls.Add(this.label33);
            this.groupBox1.Controls.Add(this.newSeqWf2RepetitionsControl);
            this.groupBox1.Location = new System.Drawing.Point(278, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(338, 263);
            this.groupBox1.TabIndex = 101;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Sequence Builder";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(23, 96);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(65, 13);
            this.label37.TabIndex = 108;
            this.label37.Text = "Waveform 2";
            // 
            // newSeqWf2ComboBox
            // 
            this.newSeqWf2ComboBox.FormattingEnabled = true;
            this.newSeqWf2ComboBox.Location = new System.Drawing.Point(26, 112);
            this.newSeqWf2ComboBox.Name = "newSeqWf2ComboBox";
            this.newSeqWf2ComboBox.Size = new System.Drawing.Size(216, 21);
            this.newSeqWf2ComboBox.TabIndex = 107;
            this.newSeqWf2ComboBox.Click += new System.EventHandler(this.clickWaveform2);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(23, 33);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(65, 13);
            this.label36.TabIndex = 106;
            this.label36.Text = "Waveform 1";
            // 
            // newSeqWf1ComboBox
            // 
            this.newSeqWf1ComboBox.FormattingEnabled = true;
            this.newSeqWf1ComboBox.Location = new System.Drawing.Point(26, 49);
            this.newSeqWf1ComboBox.Name = "newSeqWf1ComboBox";
            this.newSeqWf1ComboBox.Size = new System.Drawing.Size(216, 21);
            this.newSeqWf1ComboBox.TabIndex = 105;
            this.newSeqWf1ComboBox.Click += new System.EventHandler(this.clickWaveform1);
            // 
            // createCustomSequenceButton
            // 
            this.createCustomSequenceButton.Location = new System.Drawing.Point(95, 201);
            this.createCustomSequenceButton.Name = "createCustomSequenceButton";
            this.createCustomSequenceButton.Size = new System.Drawing.Size(147, 36);
            this.createCustomSequenceButton.TabIndex = 104;
            this.createCustomSequenceButton.Text = "Create Sequence";
            this.createCustomSequenceButton.UseVisualStyleBackColor = true;
            this.createCustomSequenceButton.Click += new System.EventHandler(this.createCustomSequence);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(23, 156);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(87, 13);
            this.label35.TabIndex = 103;
            this.label35.Text = "Sequence Name";
            // 
            // newSequenceNameTextBox
            // 
            this.newSequenceNameTextBox.Location = new System.Drawing.Point(26, 172);
            this.newSequenceNameTextBox.Multiline = true;
            this.newSequenceNameTextBox.Name = "newSequenceNameTextBox";
            this.newSequenceNameTextBox.Size = new System.Drawing.Size(306, 20);
            this.newSequenceNameTextBox.TabIndex = 102;
            this.newSequenceNameTextBox.Text = "User Sequence 1";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(256, 34);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(60, 13);
            this.label34.TabIndex = 56;
            this.label34.Text = "Repetitions";
            // 
            // newSeqWf1RepetitionsControl
            // 
            this.newSeqWf1RepetitionsControl.Location = new System.Drawing.Point(256, 50);
            this.newSeqWf1RepetitionsControl.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.newSeqWf1RepetitionsControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.newSeqWf1RepetitionsControl.Name = "newSeqWf1RepetitionsControl";
            this.newSeqWf1RepetitionsControl.Size = new System.Drawing.Size(76, 20);
            this.newSeqWf1RepetitionsControl.TabIndex = 55;
            this.newSeqWf1RepetitionsControl.ThousandsSeparator = true;
            this.newSeqWf1RepetitionsControl.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(256, 97);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(60, 13);
            this.label33.TabIndex = 54;
            this.label33.Text = "Repetitions";
            // 
            // newSeqWf2RepetitionsControl
            // 
            this.newSeqWf2RepetitionsControl.Location = new System.Drawing.Point(256, 113);
            this.newSeqWf2RepetitionsControl.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.newSeqWf2RepetitionsControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.newSeqWf2RepetitionsControl.Name = "newSeqWf2RepetitionsControl";
            this.newSeqWf2RepetitionsControl.Size = new System.Drawing.Size(76, 20);
            this.newSeqWf2RepetitionsControl.TabIndex = 53;
            this.newSeqWf2RepetitionsControl.ThousandsSeparator = true;
            this.newSeqWf2RepetitionsControl.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label32);
            this.groupBox3.Controls.Add(this.newWaveformNameTextBox);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.wfFileChan4Box);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.wfFileChan3Box);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.wfFileChan1Box);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.wfFileChan2Box);
            this.groupBox3.Controls.Add(this.loadWaveformButton);
            this.groupBox3.Location = new System.Drawing.Point(40, 297);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(576, 276);
            this.groupBox3.TabIndex = 100;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "User Waveforms";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(44, 25);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(87, 13);
            this.label32.TabIndex = 101;
            this.label32.Text = "Waveform Name";
            // 
            // newWaveformNameTextBox
            // 
            this.newWaveformNameTextBox.Location = new System.Drawing.Point(149, 22);
            this.newWaveformNameTextBox.Multiline = true;
            this.newWaveformNameTextBox.Name = "newWaveformNameTextBox";
            this.newWaveformNameTextBox.Size = new System.Drawing.Size(307, 20);
            this.newWaveformNameTextBox.TabIndex = 100;
            this.newWaveformNameTextBox.Text = "User Waveform 1";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(146, 223);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(137, 13);
            this.label22.TabIndex = 99;
            this.label22.Text = "User Waveform File Chan 4";
            // 
            // wfFileChan4Box
            // 
            this.wfFileChan4Box.Enabled = false;
            this.wfFileChan4Box.Location = new System.Drawing.Point(149, 239);
            this.wfFileChan4Box.Multiline = true;
            this.wfFileChan4Box.Name = "wfFileChan4Box";
            this.wfFileChan4Box.Size = new System.Drawing.Size(403, 31);
            this.wfFileChan4Box.TabIndex = 98;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(146, 170);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(137, 13);
            this.label17.TabIndex = 97;
            this.label17.Text = "User Waveform File Chan 3";
            // 
            // wfFileChan3Box
            // 
            this.wfFileChan3Box.Enabled = false;
            this.wfFileChan3Box.Location = new System.Drawing.Point(149, 186);
            this.wfFileChan3Box.Multiline = true;
            this.wfFileChan3Box.Name = "wfFileChan3Box";
            this.wfFileChan3Box.Size = new System.Drawing.Size(403, 35);
            this.wfFileChan3Box.TabIndex = 96;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(146, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 13);
            this.label5.TabIndex = 91;
            this.label5.Text = "User Waveform File Chan 1";
            // 
            // wfFileChan1Box
            // 
            this.wfFileChan1Box.Enabled = false;
            this.wfFileChan1Box.Location = new System.Drawing.Point(149, 66);
            this.wfFileChan1Box.Multiline = true;
            this.wfFileChan1Box.Name = "wfFileChan1Box";
            this.wfFileChan1Box.Size = new System.Drawing.Size(403, 41);
            this.wfFileChan1Box.TabIndex = 90;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(146, 110);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(137, 13);
            this.label19.TabIndex = 64;
            this.label19.Text = "User Waveform File Chan 2";
            // 
            // wfFileChan2Box
            // 
            this.wfFileChan2Box.Enabled = false;
            this.wfFileChan2Box.Location = new System.Drawing.Point(149, 126);
            this.wfFileChan2Box.Multiline = true;
            this.wfFileChan2Box.Name = "wfFileChan2Box";
            this.wfFileChan2Box.Size = new System.Drawing.Size(403, 41);
            this.wfFileChan2Box.TabIndex = 63;
            this.wfFileChan2Box.TextChanged += new System.EventHandler(this.wfFileChan1Box_TextChanged);
            // 
            // loadWaveformButton
            // 
            this.loadWaveformButton.Location = new System.Drawing.Point(25, 66);
            this.loadWaveformButton.Name = "loadWaveformButton";
            this.loadWaveformButton.Size = new System.Drawing.Size(106, 45);
            this.loadWaveformButton.TabIndex = 62;
            this.loadWaveformButton.Text = "Load User Waveform Files";
            this.loadWaveformButton.UseVisualStyleBackColor = true;
            this.loadWaveformButton.Click += new System.EventHandler(this.loadWaveformButton_Click);
            // 
            // AnalogBox
            // 
            this.AnalogBox.Controls.Add(this.trackFrequencyChangesCheckBox);
            this.AnalogBox.Controls.Add(this.trackAmplitudeChangesCheckBox);
            this.AnalogBox.Controls.Add(this.label26);
            this.AnalogBox.Controls.Add(this.AmpCh4_dBmControl);
            this.AnalogBox.Controls.Add(this.label27);
            this.AnalogBox.Controls.Add(this.label24);
            this.AnalogBox.Controls.Add(this.AmpCh2_dBmControl);
            this.AnalogBox.Controls.Add(this.label25);
            this.AnalogBox.Controls.Add(this.label13);
            this.AnalogBox.Controls.Add(this.AmpCh3_dBmControl);
            this.AnalogBox.Controls.Add(this.label23);
            this.AnalogBox.Controls.Add(this.label4);
            this.AnalogBox.Controls.Add(this.label15);
            this.AnalogBox.Controls.Add(this.label16);
            this.AnalogBox.Controls.Add(this.Freq4MHzControl);
            this.AnalogBox.Controls.Add(this.label11);
            this.AnalogBox.Controls.Add(this.label14);
            this.AnalogBox.Controls.Add(this.pulseBlankingEnableCheckBox);
            this.AnalogBox.Controls.Add(this.Freq3MHzControl);
            this.AnalogBox.Controls.Add(this.label8);
            this.AnalogBox.Controls.Add(this.label10);
            this.AnalogBox.Controls.Add(this.Freq2MHzControl);
            this.AnalogBox.Controls.Add(this.Amp_dBmControl);
            this.AnalogBox.Controls.Add(this.Frequency);
            this.AnalogBox.Controls.Add(this.ModEnableControl);
            this.AnalogBox.Controls.Add(this.FreqMHzControl);
            this.AnalogBox.Controls.Add(this.RfEnableControl);
            this.AnalogBox.Controls.Add(this.Label2);
            this.AnalogBox.Controls.Add(this.Label3);
            this.AnalogBox.Location = new System.Drawing.Point(40, 4);
            this.AnalogBox.Name = "AnalogBox";
            this.AnalogBox.Size = new System.Drawing.Size(218, 287);
            this.AnalogBox.TabIndex = 70;
            this.AnalogBox.TabStop = false;
            this.AnalogBox.Text = "RF Settings";
            this.AnalogBox.Enter += new System.EventHandler(this.AnalogBox_Enter);
            // 
            // trackAmplitudeChangesCheckBox
            // 
            this.trackAmplitudeChangesCheckBox.AutoSize = true;
            this.trackAmplitudeChangesCheckBox.Checked = true;
            this.trackAmplitudeChangesCheckBox.CheckState = CheckState.Checked;
            this.trackAmplitudeChangesCheckBox.Location = new System.Drawing.Point(6, 141);
            this.trackAmplitudeChangesCheckBox.Name = "trackAmplitudeChangesCheckBox";
            this.trackAmplitudeChangesCheckBox.Size = new System.Drawing.Size(148, 17);
            this.trackAmplitudeChangesCheckBox.TabIndex = 100;
            this.trackAmplitudeChangesCheckBox.Text = "Track Amplitude Changes";
            this.trackAmplitudeChangesCheckBox.UseVisualStyleBackColor = true;
            this.trackAmplitudeChangesCheckBox.CheckedChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(184, 221);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(28, 13);
            this.label26.TabIndex = 99;
            this.label26.Text = "dBm";
            // 
            // AmpCh4_dBmControl
            // 
            this.AmpCh4_dBmControl.DecimalPlaces = 2;
            this.AmpCh4_dBmControl.Enabled = false;
            this.AmpCh4_dBmControl.Location = new System.Drawing.Point(109, 217);
            this.AmpCh4_dBmControl.Maximum = new decimal(new int[] {
            19,
            0,
            0,
            0});
            this.AmpCh4_dBmControl.Minimum = new decimal(new int[] {
            130,
            0,
            0,
            -2147483648});
            this.AmpCh4_dBmControl.Name = "AmpCh4_dBmControl";
            this.AmpCh4_dBmControl.Size = new System.Drawing.Size(75, 20);
            this.AmpCh4_dBmControl.TabIndex = 98;
            this.AmpCh4_dBmControl.ThousandsSeparator = true;
            this.AmpCh4_dBmControl.Value = new decimal(new int[] {
            2,
            0,
            0,
            -2147483648});
            this.AmpCh4_dBmControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(109, 200);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(75, 13);
            this.label27.TabIndex = 97;
            this.label27.Text = "Ch4 Amplitude";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(81, 221);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(28, 13);
            this.label24.TabIndex = 96;
            this.label24.Text = "dBm";
            // 
            // AmpCh2_dBmControl
            // 
            this.AmpCh2_dBmControl.DecimalPlaces = 2;
            this.AmpCh2_dBmControl.Enabled = false;
            this.AmpCh2_dBmControl.Location = new System.Drawing.Point(6, 217);
            this.AmpCh2_dBmControl.Maximum = new decimal(new int[] {
            19,
            0,
            0,
            0});
            this.AmpCh2_dBmControl.Minimum = new decimal(new int[] {
            130,
            0,
            0,
            -2147483648});
            this.AmpCh2_dBmControl.Name = "AmpCh2_dBmControl";
            this.AmpCh2_dBmControl.Size = new System.Drawing.Size(75, 20);
            this.AmpCh2_dBmControl.TabIndex = 95;
            this.AmpCh2_dBmControl.ThousandsSeparator = true;
            this.AmpCh2_dBmControl.Value = new decimal(new int[] {
            2,
            0,
            0,
            -2147483648});
            this.AmpCh2_dBmControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 200);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(75, 13);
            this.label25.TabIndex = 94;
            this.label25.Text = "Ch2 Amplitude";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(184, 182);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(28, 13);
            this.label13.TabIndex = 93;
            this.label13.Text = "dBm";
            // 
            // AmpCh3_dBmControl
            // 
            this.AmpCh3_dBmControl.DecimalPlaces = 2;
            this.AmpCh3_dBmControl.Enabled = false;
            this.AmpCh3_dBmControl.Location = new System.Drawing.Point(109, 178);
            this.AmpCh3_dBmControl.Maximum = new decimal(new int[] {
            19,
            0,
            0,
            0});
            this.AmpCh3_dBmControl.Minimum = new decimal(new int[] {
            130,
            0,
            0,
            -2147483648});
            this.AmpCh3_dBmControl.Name = "AmpCh3_dBmControl";
            this.AmpCh3_dBmControl.Size = new System.Drawing.Size(75, 20);
            this.AmpCh3_dBmControl.TabIndex = 92;
            this.AmpCh3_dBmControl.ThousandsSeparator = true;
            this.AmpCh3_dBmControl.Value = new decimal(new int[] {
            2,
            0,
            0,
            -2147483648});
            this.AmpCh3_dBmControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(109, 161);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(75, 13);
            this.label23.TabIndex = 91;
            this.label23.Text = "Ch3 Amplitude";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(81, 182);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(28, 13);
            this.label4.TabIndex = 90;
            this.label4.Text = "dBm";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(181, 105);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(29, 13);
            this.label15.TabIndex = 51;
            this.label15.Text = "MHz";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(109, 86);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(65, 13);
            this.label16.TabIndex = 49;
            this.label16.Text = "Chan 4 Freq";
            // 
            // Freq4MHzControl
            // 
            this.Freq4MHzControl.DecimalPlaces = 3;
            this.Freq4MHzControl.Enabled = false;
            this.Freq4MHzControl.Location = new System.Drawing.Point(109, 103);
            this.Freq4MHzControl.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.Freq4MHzControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Freq4MHzControl.Name = "Freq4MHzControl";
            this.Freq4MHzControl.Size = new System.Drawing.Size(75, 20);
            this.Freq4MHzControl.TabIndex = 50;
            this.Freq4MHzControl.ThousandsSeparator = true;
            this.Freq4MHzControl.Value = new decimal(new int[] {
            5200,
            0,
            0,
            0});
            this.Freq4MHzControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(181, 65);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 13);
            this.label11.TabIndex = 48;
            this.label11.Text = "MHz";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(109, 46);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 13);
            this.label14.TabIndex = 46;
            this.label14.Text = "Chan 3 Freq";
            // 
            // pulseBlankingEnableCheckBox
            // 
            this.pulseBlankingEnableCheckBox.AutoSize = true;
            this.pulseBlankingEnableCheckBox.Checked = true;
            this.pulseBlankingEnableCheckBox.CheckState = CheckState.Checked;
            this.pulseBlankingEnableCheckBox.Location = new System.Drawing.Point(81, 266);
            this.pulseBlankingEnableCheckBox.Name = "pulseBlankingEnableCheckBox";
            this.pulseBlankingEnableCheckBox.Size = new System.Drawing.Size(132, 17);
            this.pulseBlankingEnableCheckBox.TabIndex = 89;
            this.pulseBlankingEnableCheckBox.Text = "Pulse Blanking Enable";
            this.pulseBlankingEnableCheckBox.UseVisualStyleBackColor = true;
            this.pulseBlankingEnableCheckBox.CheckedChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // Freq3MHzControl
            // 
            this.Freq3MHzControl.DecimalPlaces = 3;
            this.Freq3MHzControl.Enabled = false;
            this.Freq3MHzControl.Location = new System.Drawing.Point(109, 63);
            this.Freq3MHzControl.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.Freq3MHzControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Freq3MHzControl.Name = "Freq3MHzControl";
            this.Freq3MHzControl.Size = new System.Drawing.Size(75, 20);
            this.Freq3MHzControl.TabIndex = 47;
            this.Freq3MHzControl.ThousandsSeparator = true;
            this.Freq3MHzControl.Value = new decimal(new int[] {
            5200,
            0,
            0,
            0});
            this.Freq3MHzControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(78, 105);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 13);
            this.label8.TabIndex = 45;
            this.label8.Text = "MHz";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 86);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 43;
            this.label10.Text = "Chan 2 Freq";
            // 
            // Freq2MHzControl
            // 
            this.Freq2MHzControl.DecimalPlaces = 3;
            this.Freq2MHzControl.Enabled = false;
            this.Freq2MHzControl.Location = new System.Drawing.Point(6, 103);
            this.Freq2MHzControl.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.Freq2MHzControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.Freq2MHzControl.Name = "Freq2MHzControl";
            this.Freq2MHzControl.Size = new System.Drawing.Size(75, 20);
            this.Freq2MHzControl.TabIndex = 44;
            this.Freq2MHzControl.ThousandsSeparator = true;
            this.Freq2MHzControl.Value = new decimal(new int[] {
            5200,
            0,
            0,
            0});
            this.Freq2MHzControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // Amp_dBmControl
            // 
            this.Amp_dBmControl.DecimalPlaces = 2;
            this.Amp_dBmControl.Enabled = false;
            this.Amp_dBmControl.Location = new System.Drawing.Point(6, 178);
            this.Amp_dBmControl.Maximum = new decimal(new int[] {
            19,
            0,
            0,
            0});
            this.Amp_dBmControl.Minimum = new decimal(new int[] {
            130,
            0,
            0,
            -2147483648});
            this.Amp_dBmControl.Name = "Amp_dBmControl";
            this.Amp_dBmControl.Size = new System.Drawing.Size(75, 20);
            this.Amp_dBmControl.TabIndex = 37;
            this.Amp_dBmControl.ThousandsSeparator = true;
            this.Amp_dBmControl.Value = new decimal(new int[] {
            2,
            0,
            0,
            -2147483648});
            this.Amp_dBmControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // Frequency
            // 
            this.Frequency.AutoSize = true;
            this.Frequency.Location = new System.Drawing.Point(6, 46);
            this.Frequency.Name = "Frequency";
            this.Frequency.Size = new System.Drawing.Size(65, 13);
            this.Frequency.TabIndex = 34;
            this.Frequency.Text = "Chan 1 Freq";
            // 
            // ModEnableControl
            // 
            this.ModEnableControl.AutoSize = true;
            this.ModEnableControl.Checked = true;
            this.ModEnableControl.CheckState = CheckState.Checked;
            this.ModEnableControl.Location = new System.Drawing.Point(6, 242);
            this.ModEnableControl.Name = "ModEnableControl";
            this.ModEnableControl.Size = new System.Drawing.Size(114, 17);
            this.ModEnableControl.TabIndex = 68;
            this.ModEnableControl.Text = "Modulation Enable";
            this.ModEnableControl.UseVisualStyleBackColor = true;
            this.ModEnableControl.CheckedChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // FreqMHzControl
            // 
            this.FreqMHzControl.DecimalPlaces = 3;
            this.FreqMHzControl.Enabled = false;
            this.FreqMHzControl.Location = new System.Drawing.Point(6, 63);
            this.FreqMHzControl.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.FreqMHzControl.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.FreqMHzControl.Name = "FreqMHzControl";
            this.FreqMHzControl.Size = new System.Drawing.Size(75, 20);
            this.FreqMHzControl.TabIndex = 35;
            this.FreqMHzControl.ThousandsSeparator = true;
            this.FreqMHzControl.Value = new decimal(new int[] {
            5200,
            0,
            0,
            0});
            this.FreqMHzControl.ValueChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // RfEnableControl
            // 
            this.RfEnableControl.AutoSize = true;
            this.RfEnableControl.Checked = true;
            this.RfEnableControl.CheckState = CheckState.Checked;
            this.RfEnableControl.Location = new System.Drawing.Point(6, 266);
            this.RfEnableControl.Name = "RfEnableControl";
            this.RfEnableControl.Size = new System.Drawing.Size(76, 17);
            this.RfEnableControl.TabIndex = 66;
            this.RfEnableControl.Text = "RF Enable";
            this.RfEnableControl.UseVisualStyleBackColor = true;
            this.RfEnableControl.CheckedChanged += new System.EventHandler(this.M9381_ValueChanged);
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(6, 161);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(75, 13);
            this.Label2.TabIndex = 36;
            this.Label2.Text = "Ch1 Amplitude";
            this.Label2.Click += new System.EventHandler(this.Label2_Click);
            // 
            // Label3
            // 
            this.Label3.AutoSize = true;
            this.Label3.Location = new System.Drawing.Point(78, 65);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(29, 13);
            this.Label3.TabIndex = 41;
            this.Label3.Text = "MHz";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.sequenceRadioButton);
            this.groupBox2.Controls.Add(this.continuousRadioButton);
            this.groupBox2.Location = new System.Drawing.Point(697, 34);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(86, 46);
            this.groupBox2.TabIndex = 98;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Playback";
            // 
            // sequenceRadioButton
            // 
            this.sequenceRadioButton.AutoSize = true;
            this.sequenceRadioButton.Location = new System.Drawing.Point(6, 28);
            this.sequenceRadioButton.Name = "sequenceRadioButton";
            this.sequenceRadioButton.Size = new System.Drawing.Size(74, 17);
            this.sequenceRadioButton.TabIndex = 1;
            this.sequenceRadioButton.Text = "Sequence";
            this.sequenceRadioButton.UseVisualStyleBackColor = true;
            this.sequenceRadioButton.CheckedChanged += new System.EventHandler(this.playbackModeChanged);
            // 
            // continuousRadioButton
            // 
            this.continuousRadioButton.AutoSize = true;
            this.continuousRadioButton.Checked = true;
            this.continuousRadioButton.Location = new System.Drawing.Point(6, 12);
            this.continuousRadioButton.Name = "continuousRadioButton";
            this.continuousRadioButton.Size = new System.Drawing.Size(74, 17);
            this.continuousRadioButton.TabIndex = 0;
            this.continuousRadioButton.TabStop = true;
            this.continuousRadioButton.Text = "Waveform";
            this.continuousRadioButton.UseVisualStyleBackColor = true;
            this.continuousRadioButton.CheckedChanged += new System.EventHandler(this.playbackModeChanged);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(697, 431);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(124, 23);
            this.button2.TabIndex = 99;
            this.button2.Text = "Play Waveform";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.playWaveformButtonClicked);
            // 
            // measurementPage
            // 
            this.measurementPage.Controls.Add(this.label28);
            this.measurementPage.Controls.Add(this.resultsBox);
            this.measurementPage.Controls.Add(this.vsaDisplayEnableCheckBox);
            this.measurementPage.Location = new System.Drawing.Point(4, 22);
            this.measurementPage.Name = "measurementPage";
            this.measurementPage.Padding = new Padding(3);
            this.measurementPage.Size = new System.Drawing.Size(648, 637);
            this.measurementPage.TabIndex = 1;
            this.measurementPage.Text = "Tx Test ";
            this.measurementPage.UseVisualStyleBackColor = true;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(34, 51);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(66, 13);
            this.label28.TabIndex = 11;
            this.label28.Text = "Test Results";
            // 
            // resultsBox
            // 
            this.resultsBox.Location = new System.Drawing.Point(37, 67);
            this.resultsBox.Multiline = true;
            this.resultsBox.Name = "resultsBox";
            this.resultsBox.ReadOnly = true;
            this.resultsBox.ScrollBars = ScrollBars.Vertical;
            this.resultsBox.Size = new System.Drawing.Size(551, 489);
            this.resultsBox.TabIndex = 10;
            // 
            // vsaDisplayEnableCheckBox
            // 
            this.vsaDisplayEnableCheckBox.AutoSize = true;
            this.vsaDisplayEnableCheckBox.Checked = true;
            this.vsaDisplayEnableCheckBox.CheckState = CheckState.Checked;
            this.vsaDisplayEnableCheckBox.Location = new System.Drawing.Point(37, 28);
            this.vsaDisplayEnableCheckBox.Name = "vsaDisplayEnableCheckBox";
            this.vsaDisplayEnableCheckBox.Size = new System.Drawing.Size(153, 17);
            this.vsaDisplayEnableCheckBox.TabIndex = 3;
            this.vsaDisplayEnableCheckBox.Text = "Enable 89600 VSA Display";
            this.vsaDisplayEnableCheckBox.UseVisualStyleBackColor = true;
            this.vsaDisplayEnableCheckBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(697, 620);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(109, 21);
            this.button1.TabIndex = 0;
            this.button1.Text = "Measure";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.measureButton_Click);
            // 
            // hwConfigPage
            // 
            this.hwConfigPage.Controls.Add(this.label29);
            this.hwConfigPage.Controls.Add(this.useVSACheckBox);
            this.hwConfigPage.Controls.Add(this.hardwareDetailsTextBox);
            this.hwConfigPage.Controls.Add(this.initButton);
            this.hwConfigPage.Controls.Add(this.simulateBox);
            this.hwConfigPage.Controls.Add(this.closeButton);
            this.hwConfigPage.Controls.Add(this.monitorButton);
            this.hwConfigPage.Location = new System.Drawing.Point(4, 22);
            this.hwConfigPage.Name = "hwConfigPage";
            this.hwConfigPage.Padding = new Padding(3);
            this.hwConfigPage.Size = new System.Drawing.Size(648, 637);
            this.hwConfigPage.TabIndex = 0;
            this.hwConfigPage.Text = "Hardware Configuration";
            this.hwConfigPage.UseVisualStyleBackColor = true;
            this.hwConfigPage.TextChanged += new System.EventHandler(this.numChannelsChanged);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(60, 79);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(88, 13);
            this.label29.TabIndex = 77;
            this.label29.Text = "Hardware Details";
            // 
            // useVSACheckBox
            // 
            this.useVSACheckBox.AutoSize = true;
            this.useVSACheckBox.Location = new System.Drawing.Point(206, 46);
            this.useVSACheckBox.Name = "useVSACheckBox";
            this.useVSACheckBox.Size = new System.Drawing.Size(102, 17);
            this.useVSACheckBox.TabIndex = 76;
            this.useVSACheckBox.Text = "Use 89600 VSA";
            this.useVSACheckBox.UseVisualStyleBackColor = true;
            // 
            // hardwareDetailsTextBox
            // 
            this.hardwareDetailsTextBox.Location = new System.Drawing.Point(60, 98);
            this.hardwareDetailsTextBox.Multiline = true;
            this.hardwareDetailsTextBox.Name = "hardwareDetailsTextBox";
            this.hardwareDetailsTextBox.ReadOnly = true;
            this.hardwareDetailsTextBox.ScrollBars = ScrollBars.Vertical;
            this.hardwareDetailsTextBox.Size = new System.Drawing.Size(529, 496);
            this.hardwareDetailsTextBox.TabIndex = 12;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.hwConfigPage);
            this.tabControl1.Controls.Add(this.testSettingsPage);
            this.tabControl1.Controls.Add(this.measurementPage);
            this.tabControl1.Location = new System.Drawing.Point(23, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(656, 663);
            this.tabControl1.TabIndex = 98;
            // 
            // waveformListBox
            // 
            this.waveformListBox.FormattingEnabled = true;
            this.waveformListBox.Location = new System.Drawing.Point(697, 101);
            this.waveformListBox.Name = "waveformListBox";
            this.waveformListBox.ScrollAlwaysVisible = true;
            this.waveformListBox.Size = new System.Drawing.Size(176, 147);
            this.waveformListBox.TabIndex = 106;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(694, 85);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(92, 13);
            this.label18.TabIndex = 105;
            this.label18.Text = "Select Waveform:";
            // 
            // sequenceListBox
            // 
            this.sequenceListBox.FormattingEnabled = true;
            this.sequenceListBox.Location = new System.Drawing.Point(697, 267);
            this.sequenceListBox.Name = "sequenceListBox";
            this.sequenceListBox.ScrollAlwaysVisible = true;
            this.sequenceListBox.Size = new System.Drawing.Size(176, 147);
            this.sequenceListBox.TabIndex = 108;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(694, 251);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(92, 13);
            this.label30.TabIndex = 107;
            this.label30.Text = "Select Sequence:";
            // 
            // listBox2
            // 
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Location = new System.Drawing.Point(697, 486);
            this.listBox2.Name = "listBox2";
            this.listBox2.ScrollAlwaysVisible = true;
            this.listBox2.SelectionMode = SelectionMode.MultiExtended;
            this.listBox2.Size = new System.Drawing.Size(176, 121);
            this.listBox2.TabIndex = 110;
            this.listBox2.Visible = false;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(694, 470);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(112, 13);
            this.label31.TabIndex = 109;
            this.label31.Text = "Select Measurements:";
            this.label31.Visible = false;
            // 
            // trackFrequencyChangesCheckBox
            // 
            this.trackFrequencyChangesCheckBox.AutoSize = true;
            this.trackFrequencyChangesCheckBox.Checked = true;
            this.trackFrequencyChangesCheckBox.CheckState = CheckState.Checked;
            this.trackFrequencyChangesCheckBox.Location = new System.Drawing.Point(6, 28);
            this.trackFrequencyChangesCheckBox.Name = "trackFrequencyChangesCheckBox";
            this.trackFrequencyChangesCheckBox.Size = new System.Drawing.Size(152, 17);
            this.trackFrequencyChangesCheckBox.TabIndex = 101;
            this.trackFrequencyChangesCheckBox.Text = "Track Frequency Changes";
            this.trackFrequencyChangesCheckBox.UseVisualStyleBackColor = true;
            // 
            // MIMODemoProgram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(885, 700);
            this.Controls.Add(this.listBox2);
            this.Controls.Add(this.label31);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.sequenceListBox);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.waveformListBox);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.vsaChassisEnableCheckBox);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.chassisVSAResourceStringBox);
            this.Controls.Add(this.chassisVSAResourceLabel);
            this.Controls.Add(this.referenceResourceStringBox);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.chassisVSGResourceLabel);
            this.Controls.Add(this.numChannelsControl);
            this.Controls.Add(this.vsg2ResourceStringBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.vsg1ResourceStringBox);
            this.Controls.Add(this.vsg3ResourceStringBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.vsg4ResourceStringBox);
            this.Controls.Add(this.chassisResourceStringBox);
            this.Name = "MIMODemoProgram";
            this.Text = "MIMO M9381A Demo Tool";
            this.FormClosing += new FormClosingEventHandler(this.Form1_Close);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numChannelsControl)).EndInit();
            this.testSettingsPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newSeqWf1RepetitionsControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newSeqWf2RepetitionsControl)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.AnalogBox.ResumeLayout(false);
            this.AnalogBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AmpCh4_dBmControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmpCh2_dBmControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AmpCh3_dBmControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq4MHzControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq3MHzControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Freq2MHzControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Amp_dBmControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FreqMHzControl)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.measurementPage.ResumeLayout(false);
            this.measurementPage.PerformLayout();
            this.hwConfigPage.ResumeLayout(false);
            this.hwConfigPage.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Measures spectrum over a span wider than one acquisition. It takes two records per
        /// channel, one centred 80 MHz below the set frequency and one 80 MHz above, and splices
        /// them into one buffer per channel. Each buffer goes into data register D1 to D4, is shown
        /// on a trace and checked against that trace's limit, and the pass/fail is logged. When
        /// performAutoRange is false, range supplies the per-channel input ranges to reuse.
        /// </summary>
        private void measSEM(bool performAutoRange,double[] range)
        {
            // dataSize is set per channel in the first pass, and the second pass reuses the value
            // left by the last channel.
            int dataSize = 0;
            // One flag serves all waits. After a timeout, the copying and splicing that depend on
            // that record are skipped.
            bool timeoutException = false;
            float[][] histData = new float[numChannels][];
            string[] dStrings = new string[] {"D1","D2","D3","D4"};
            
            // Without the VSA option the whole method does nothing. Every VSA error inside lands
            // in the outer catch and is shown.
            if (use89600VSA)
                try
                {
                    sw2.Reset();
                    sw2.Start();
                    // Switch to SA measurement
                    vsa.Measurements.SelectedItem = vsa.Measurements["spectrum"];
                    // Each addResultsFooter call here also adds a time column to the CSV row when
                    // logging is on.
                    addResultsFooter("Switch to spectrum: ",sw2.ElapsedMilliseconds);
                    sw2.Reset();
                    sw2.Start();
                    // Set to Manual trigger
                    vsa.Measurements.SelectedItem.IsContinuous = false;
                    vsa.Measurements.SelectedItem.Input.DataFrom = DataSource.Hardware;
                    addResultsFooter("single sweep and select hardware(not recording): ", sw2.ElapsedMilliseconds);

                    sw2.Reset();
                    sw2.Start();
                    // Set the center frequency
                    vsa.Measurements.SelectedItem.Frequency.Channels[0].Center = (double)FreqMHzControl.Value * 1e6 - 80e6 ;
                    if (numChannels > 1)
                        vsa.Measurements.SelectedItem.Frequency.Channels[1].Center = (double)Freq2MHzControl.Value * 1e6 - 80e6;
                    if (numChannels > 2)
                        vsa.Measurements.SelectedItem.Frequency.Channels[2].Center = (double)Freq3MHzControl.Value * 1e6 - 80e6;
                    if (numChannels > 3)
                        vsa.Measurements.SelectedItem.Frequency.Channels[3].Center = (double)Freq4MHzControl.Value * 1e6 - 80e6;
                    addResultsFooter("Set frequencies: ", sw2.ElapsedMilliseconds);
                    //Turn off any current displayed data
                    for (int count = 0; count < numChannels; count++)
                        vsa.Display.Traces[18 + count].DataName = "No Data";
                    // With auto-range, video trigger is used for the range search and free run is
                    // restored afterwards. No record is taken in this branch, so Resume below runs
                    // on the data already held.
                    if (performAutoRange)
                    {
                        // Set to Video trigger
                        vsa.Measurements.SelectedItem.Input.Trigger.Style = TriggerStyle.VideoTrigger;
                        // Auto range
                        vsa.Measurements.SelectedItem.Input.Analog.AutoRange();
                        // Set trigger back to Free run mode
                        vsa.Measurements.SelectedItem.Input.Trigger.Style = TriggerStyle.FreeRunTrigger;
                    }
                    else
                    {
                        // Set range back to previous setting
                        sw2.Reset();

                        sw2.Start();
                        // range must hold at least numChannels entries. measureButton_Click passes
                        // the ranges that measEVM read back.
                        for (int count = 0; count < numChannels; count++)
                            vsa.Measurements.SelectedItem.Input.Analog.Channels[count].Range = range[count];
                        addResultsFooter("Setting range: ",sw2.ElapsedMilliseconds);

                        sw2.Reset();
                        sw2.Start();
                        vsa.Measurements.SelectedItem.Record();
                        // Wait for the Recording to complete
                        try
                        {
                            // Waits up to 10 s for the record. A timeout is shown and flagged, but
                            // the measurement step below still runs.
                            vsa.Measurements.SelectedItem.WaitForRecordingDone(10 * 1000);
                        }
                        catch (TimeoutException ex)
                        {
                            MessageBox.Show("Timeout measuring Spectrum");
                            timeoutException = true;
                        }
                        addResultsFooter("First recording: ", sw2.ElapsedMilliseconds);
                    }
                    // Run the measurement on the record
                    sw2.Reset();
                    sw2.Start();
                    vsa.Measurements.SelectedItem.Resume();
                    // Wait for the Measurement to complete
                    
                    try
                    {
                        // Waits up to 3 s for the measurement on the record.
                        vsa.Measurements.SelectedItem.WaitForMeasurementDone(3 * 1000);
                    }
                    catch (TimeoutException ex)
                    {
                        MessageBox.Show("Timeout measuring Spectrum");
                        timeoutException = true;
                    } 
                    addResultsFooter("first measurement on recording: ",sw2.ElapsedMilliseconds);
                    // Get the Trace data and copy it to a Data Register
                    if (!timeoutException)
                    {
                        sw2.Reset();
                        sw2.Start();
                        // Whether the data is complex is read from trace 22 only and applied to
                        // every channel.
                        bool isComplex = vsa.Display.Traces[22].MeasurementData.IsComplex;
    
                        int complexMultiplier = 1;
                        if (isComplex)
                            complexMultiplier = 2;
                        for (int count = 0; count < numChannels; count++)
                        {
                            // dataSize is twice the trace point count, and histData is sized
                            // dataSize times complexMultiplier, so 1024 real points give a
                            // 2048-value buffer.
                            dataSize = vsa.Display.Traces[22+count].MeasurementData.Points*2;
                            histData[count] = new float[dataSize*complexMultiplier];
                            // Allocates the register, then fills the lower half of histData from
                            // the first record. With dataSize 2048 and multiplier 1, the first
                            // copy writes source 0..111 into 0..111, and the second writes source
                            // 0..911 into 112..1023.
                            vsa.DataRegisters[dStrings[count]].MeasurementData.Allocate(vsa.Display.Traces[22+count].MeasurementData.DataType,dataSize,isComplex);
                            //Empty
                            Array.Copy(vsa.Display.Traces[22+count].MeasurementData.FloatData,0,histData[count],0,(int)(0.0546875*complexMultiplier*dataSize)); 
                            //Numbers
                            Array.Copy(vsa.Display.Traces[22+count].MeasurementData.FloatData,0,histData[count],(int)(0.0546875*complexMultiplier*dataSize),(int)(0.4453125*complexMultiplier*dataSize));
                            vsa.Display.Traces[22+count].MeasurementData.State.CopyTo(vsa.DataRegisters[dStrings[count]].MeasurementData.State);
                        }
                            addResultsFooter("First half of data copied to register: ",sw2.ElapsedMilliseconds);
                         // Change to Record mode
                        sw2.Reset();
                        sw2.Start();
                        vsa.Measurements.SelectedItem.Input.DataFrom = DataSource.Hardware;
                        addResultsFooter("Set back to hardware mode: ", sw2.ElapsedMilliseconds);
                        double freq2 = 0.0;
                        double freq3 = 0.0;
                        double freq4 = 0.0;
                        // The second record centres each channel 80 MHz above its frequency, for
                        // example 5280 MHz for 5200 MHz. Frequencies of channels beyond
                        // numChannels stay 0 and are not sent.
                        double freqTemp = (double)FreqMHzControl.Value * 1e6 + 80e6;
                        if (numChannels > 1)
                            freq2 = (double)Freq2MHzControl.Value * 1e6 + 80e6;
                        if (numChannels > 2)
                            freq3 = (double)Freq3MHzControl.Value * 1e6 + 80e6;
                        if (numChannels > 3)
                            freq4 = (double)Freq4MHzControl.Value * 1e6 + 80e6;
                            
                        sw2.Reset();
                        sw2.Start();
                        vsa.Measurements.SelectedItem.Frequency.Channels[0].Center = freqTemp;
                        if (numChannels > 1)
                            vsa.Measurements.SelectedItem.Frequency.Channels[1].Center = freq2;
                        if (numChannels > 2)
                            vsa.Measurements.SelectedItem.Frequency.Channels[2].Center = freq3;
                        if (numChannels > 3)
                            vsa.Measurements.SelectedItem.Frequency.Channels[3].Center = freq4;
                        addResultsFooter("Setting frequency again: ", sw2.ElapsedMilliseconds);
                        // Start a new acquisiion
                        sw2.Reset();

                        sw2.Start();
                        vsa.Measurements.SelectedItem.Record();
                        // Wait for Recording to complete
                        try
                        {
                            // The wait for the second record follows the same 10 s rule as the
                            // first.
                            vsa.Measurements.SelectedItem.WaitForRecordingDone(10 * 1000);
                        }
                        catch (TimeoutException ex)
                        {
                            MessageBox.Show("Timeout measuring Spectrum");
                            timeoutException = true;
                        }
                        addResultsFooter("Second recording: ",sw2.ElapsedMilliseconds);
                        
                        // Restart measurement
                        sw2.Reset();
                        sw2.Start();
                        vsa.Measurements.SelectedItem.Resume();
                        // Wait for it to complete
                        try
                        {
                            vsa.Measurements.SelectedItem.WaitForMeasurementDone(3 * 1000);
                        }
                        catch (TimeoutException ex)
                        {
                            MessageBox.Show("Timeout measuring Spectrum");
                            timeoutException = true;
                        }
                        addResultsFooter("Second measurement from recording: ",sw2.ElapsedMilliseconds);
                        if (!timeoutException)
                        {
                            // histData is allocated at the top and never reassigned, so this check
                            // always passes.
                            if (histData != null)
                            {
                                sw2.Reset();
                                // Fills the upper half from the second record. Using the same
                                // 2048-value example, source 112..1023 goes to 1024..1935 and
                                // source 912..1023 goes to 1936..2047. The whole buffer then
                                // replaces the register's data.
                                sw2.Start();
                                // Overwrite the second half of the first data
                                for (int count = 0; count < numChannels; count++)
                                {
                                    //empty
                                    Array.Copy(vsa.Display.Traces[22+count].MeasurementData.FloatData,(int)(0.0546875*complexMultiplier*dataSize),histData[count],((dataSize)/2*complexMultiplier),(int)(0.4453125*complexMultiplier*dataSize));
                                    //numbers
                                    Array.Copy(vsa.Display.Traces[22+count].MeasurementData.FloatData,(int)(0.4453125*complexMultiplier*dataSize),histData[count],(int)(0.9453125*complexMultiplier*dataSize),(int)(0.0546875*complexMultiplier*dataSize));
                                    // Save to 2nd Data Register
                                    vsa.DataRegisters[dStrings[count]].MeasurementData.FloatData = histData[count];
                                    // XDelta is divided by the multiplier, so real data keeps its
                                    // step unchanged.
                                    vsa.DataRegisters[dStrings[count]].MeasurementData.XDelta = vsa.DataRegisters[dStrings[count]].MeasurementData.XDelta / complexMultiplier;
                                    // XStart is channel 1's frequency minus 160 MHz, less 0.109375
                                    // × multiplier × dataSize steps; with dataSize 2048 and
                                    // multiplier 1, that is 224 × XDelta. Every channel's register
                                    // uses channel 1's frequency here.
                                    vsa.DataRegisters[dStrings[count]].MeasurementData.XStart = (double)FreqMHzControl.Value * 1e6 - 160e6 - vsa.DataRegisters[dStrings[count]].MeasurementData.XDelta * 0.109375*complexMultiplier*dataSize;
                                    // Find a new tone level
                                    float[] dbmData = PeakSearch.ToDBm(histData[count], dataSize, isComplex);
                                    int peaks = PeakSearch.FindPeak(dbmData);
        
                                    // peakLevel stays at double.MinValue when the peak index is
                                    // negative; otherwise it is taken from the dBm value at that
                                    // index, plus 0.01.
                                    double peakLevel = double.MinValue;
                                    if (peaks >= 0)
                                        peakLevel = PeakSearch.DbmToVpk(dbmData[peaks] + 0.01);
                                    vsa.DataRegisters[dStrings[count]].MeasurementData.State["Morgan"] = peakLevel;

                                    // Points the channel's trace at its register, so the limit
                                    // result below is taken on the spliced data.
                                    vsa.Display.Traces[18 + count].DataName = dStrings[count];
                                    // Get Result
                                    LimitResultData LimRslt = vsa.Display.Traces[18+count].Markers.LimitResult(0);
                                    // 999 marks a result that is neither "Pass" nor "Fail"; a pass
                                    // logs 1 and a fail logs 0.
                                    double boolValue = 999.0;
                                    string resultString = LimRslt.Result.ToString();
                                    if (resultString.Equals("Pass"))
                                        boolValue = 1.0;
                                    else if (resultString.Equals("Fail"))
                                        boolValue = 0.0;
                                    // Adds one "SEM" column per channel to the CSV row.
                                    logDataItem("SEM", "Pass/Fail", "0", boolValue);
                                }
                                addResultsFooter("Shoving second half of result into register, displaying trace and querying data", sw2.ElapsedMilliseconds);
                            }
                        }
                    }
                }
            
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
        }
        /// <summary>
        /// Runs the demodulation measurement with each channel at its own frequency, reads the rms
        /// EVM from trace 4 and logs it in dB. It also fills range with each channel's input range,
        /// writing the elements in place, so measSEM can reuse them without auto-ranging again.
        /// </summary>
        private void measEVM(bool performAutoRange, ref double[] range)
        {
            if (use89600VSA)
                try
                {
                    // The test name and frequency headings go into the results text, and tstName
                    // also labels the following CSV columns.
                    tstName = "802.11ac 2SS 80 MHz BW";
                    addResultsHeader(tstName);
                    addResultsHeader("Frequency = " + FreqMHzControl.Value.ToString("0.0") + " MHz");

                    // Switch to Demodulation measurement
                    vsa.Measurements.SelectedItem = vsa.Measurements["demod"];
                    // Set to Manual trigger
                    vsa.Measurements.SelectedItem.IsContinuous = false;

                    // Set the center frequency
                    vsa.Measurements.SelectedItem.Frequency.Channels[0].Center = (double)FreqMHzControl.Value * 1e6;
                    if (numChannels > 1)
                        vsa.Measurements.SelectedItem.Frequency.Channels[1].Center = (double)Freq2MHzControl.Value * 1e6;
                    if (numChannels > 2)
                        vsa.Measurements.SelectedItem.Frequency.Channels[2].Center = (double)Freq3MHzControl.Value * 1e6;
                    if (numChannels > 3)
                        vsa.Measurements.SelectedItem.Frequency.Channels[3].Center = (double)Freq4MHzControl.Value * 1e6;

                    // Without auto-range, the current VSA ranges are kept and simply read back.
                    if (performAutoRange)
                    {
                        vsa.Measurements.SelectedItem.Input.Analog.AutoRange();
                    }
                    for (int count = 0; count < numChannels; count++)
                    {
                        range[count] = vsa.Measurements.SelectedItem.Input.Analog.Channels[count].Range;
                    }
                    // Run the measurement on the record
                    vsa.Measurements.SelectedItem.Resume();
                    // Wait for the Measurement to complete
                    try
                    {
                        // A timeout is only reported; the summary is still read below.
                        vsa.Measurements.SelectedItem.WaitForMeasurementDone(3 * 1000);
                    }
                    catch (TimeoutException ex)
                    {
                        MessageBox.Show("Timeout measuring EVM");
                    }
                    // Query the rms EVM result
                    string evmData = vsa.Display.Traces[4].MeasurementData.Summary(2).ToString();
                    // The summary is parsed as a percentage and turned into dB: 1% gives
                    // 20·log10(0.01) = -40 dB, and 3.16% gives about -30 dB. A value that will not
                    // parse throws into the outer catch, and nothing is logged.
                    double evm = double.Parse(evmData);
                    evm = 20 * Math.Log10(evm / 100.0);
                    logDataItem("RMS EVM", "dB", "0.00", evm);
                }
                
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
        }
        /// <summary>
        /// Runs EVM, then SEM, and shows the accumulated results.
        /// </summary>
        private void measureButton_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            testStatusLabel.Text = "Measuring";
            // Each range starts at -99. measEVM replaces the first numChannels entries when the
            // VSA is in use, before measSEM reads them.
            double[] ranges = new double[4] { -99.0, -99.0, -99.0, -99.0 };
            sw.Reset();
            sw.Start();
            measEVM(false, ref ranges);
            // The time covers measEVM only, because sw is read before measSEM starts.
            addResultsFooter("EVM speed: ",sw.ElapsedMilliseconds);
            measSEM(false, ranges);
            testStatusLabel.Text = "Measurement Complete";
            // Shows the whole accumulated text; only Init clears it.
            resultsBox.Text = resultsString;
            Cursor.Current = Cursors.Default;
        }

		/// <summary>
		/// Copies the resource strings, simulate flag and channel count from the form, opens the
		/// hardware, pushes the current settings and loads the default waveform set. The channel
		/// count is locked while hardware is open, because every per-channel array is walked up to
		/// numChannels.
		/// </summary>
		private void initButton_Click(object sender, EventArgs e)
		{
            Cursor.Current = Cursors.WaitCursor;
            numChannelsControl.Enabled = false;
			resultsBox.Text = "";
			resultsString = "";

            M9381resource[0] = vsg1ResourceStringBox.Text;
			M9381resource[1] = vsg2ResourceStringBox.Text;
			M9381resource[2] = vsg3ResourceStringBox.Text;
            M9381resource[3] = vsg4ResourceStringBox.Text;
			M9300resource = referenceResourceStringBox.Text;
			simulateHardware = simulateBox.Checked;
            // initHardware may replace this value with the number of generators the chassis scan
            // finds.
            numChannels = (int)numChannelsControl.Value;
            examplesDirectory = @"C:\Program Files (x86)\Agilent\M938x\Example Waveforms\";
            applicationDirectory = Application.StartupPath + @"\";
            testStatusLabel.Text = "Initializing Hardware";

            try
            {
                // initHardware catches its own errors, so this catch mainly sees failures from
                // readGuiControls or from loading the default lists.
                initHardware();
                // The enable rules are rerun after initHardware, so they use the final channel
                // count.
                setupForNumChannels();
                readGuiControls();
                
                loadDefaultWaveforms();
                
                // This line is reached only if every call above returned without throwing.
                mInitComplete = true;
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // The buttons switch to the opened state even after an error. The status text set here
            // is replaced by the final status line below.
            testStatusLabel.Text = "Initialized";
            closeButton.Enabled = true;
            initButton.Enabled = false;
            simulateBox.Enabled = false;
            vsaChassisEnableCheckBox.Enabled = false;
            loadWaveformButton.Enabled = true;
			FreqMHzControl.Enabled = true;
			// Frequency controls open only for channels in use. The level controls for channels 2
			// to 4 are left to setupForNumChannels and the tracking setting.
			if ( numChannels > 1 )
				Freq2MHzControl.Enabled = true;
			if ( numChannels > 2 )
				Freq3MHzControl.Enabled = true;
			if ( numChannels > 3 )
				Freq4MHzControl.Enabled = true;
			Amp_dBmControl.Enabled = true;
            testStatusLabel.Text = "Initialization Complete";
            Cursor.Current = Cursors.Default;
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
            testStatusLabel.Text = "Closing Hardware";
            // closePxiHardware runs before numChannels is set to 0, because its loop uses
            // numChannels to find the generators to close.
            closePxiHardware();
            numChannels = 0;
            testStatusLabel.Text = "Press Init to Start";
            closeButton.Enabled = false;
            initButton.Enabled = true;
            simulateBox.Enabled = true;
            loadWaveformButton.Enabled = false;
			FreqMHzControl.Enabled = false;
			Freq2MHzControl.Enabled = false;
			Freq3MHzControl.Enabled = false;
			Freq4MHzControl.Enabled = false;
			Amp_dBmControl.Enabled = false;
            AmpCh2_dBmControl.Enabled = false;
            AmpCh3_dBmControl.Enabled = false;
            AmpCh4_dBmControl.Enabled = false;
            numChannelsControl.Enabled = true;
            vsaChassisEnableCheckBox.Enabled = true;
            // The VSA choice is opened again so the next Init can decide afresh.
            useVSACheckBox.Enabled = true;
        }

        private void Form1_Close(object sender, FormClosingEventArgs e)
        {
            // Closing the form releases the drivers too. If Close was already pressed, numChannels
            // is 0 and the generators are skipped.
            closePxiHardware();
        }
        #region UI value changed event handlers
        /// <summary>
        /// Every RF control change reruns the enable rules and pushes all settings to the hardware,
        /// stopping playback first.
        /// </summary>
        private void M9381_ValueChanged(object sender, EventArgs e)
        {
			setupForNumChannels();
            readGuiControls();
        }


        
        #endregion
        #region help routines
        /// <summary>
        /// Stops playback and carries channel 1's frequency and level steps to the other channels
        /// when tracking is on. It then writes pulse mode, frequency, level, output state and
        /// modulation state to every open generator and applies them.
        /// </summary>
        private void readGuiControls()
        {
            // Stop waveform play back
            stopPlayback();

            // Get new value
            double deltaFreq = (double)FreqMHzControl.Value - mFrequency;
            // mFrequency is updated before the other controls are moved. Their ValueChanged events
            // re-enter this method, and each re-entry sees a zero step, so no channel is shifted
            // twice; each re-entry also reprograms the generators.
            mFrequency = (double)FreqMHzControl.Value;
            // Set New default values for other channels
			if ( trackFrequencyChangesCheckBox.Checked )
			{
				// Example: channel 1 moves from 5200 to 5220 MHz, so channel 2 at 5990 would reach
				// 6010 and is clamped to the 6000 maximum.
				if (numChannels > 1)
					Freq2MHzControl.Value = Math.Max(Freq2MHzControl.Minimum, Math.Min(Freq2MHzControl.Maximum, Freq2MHzControl.Value + (decimal)deltaFreq));
				if (numChannels > 2)
					Freq3MHzControl.Value = Math.Max(Freq3MHzControl.Minimum, Math.Min(Freq3MHzControl.Maximum, Freq3MHzControl.Value + (decimal)deltaFreq));
				if (numChannels > 3)
					Freq4MHzControl.Value = Math.Max(Freq4MHzControl.Minimum, Math.Min(Freq4MHzControl.Maximum, Freq4MHzControl.Value + (decimal)deltaFreq));
			}

            // Same tracking rule for level. For example, changing channel 1 from -2 to -5 dBm
            // lowers channels 2 to 4 by 3 dB. A step past a control's limits stops at the limit.
            double deltaAmp = (double)Amp_dBmControl.Value - mAmplitude;
            // Updated before moving the level controls, for the same re-entry reason as
            // mFrequency.
            mAmplitude = Convert.ToDouble(Amp_dBmControl.Value);
            // Set New default values for other channels
			if ( trackAmplitudeChangesCheckBox.Checked )
			{
				if (numChannels > 1)
					AmpCh2_dBmControl.Value = Math.Max(AmpCh2_dBmControl.Minimum, Math.Min(AmpCh2_dBmControl.Maximum, AmpCh2_dBmControl.Value + (decimal)deltaAmp));
				if (numChannels > 2)
					AmpCh3_dBmControl.Value = Math.Max(AmpCh3_dBmControl.Minimum, Math.Min(AmpCh3_dBmControl.Maximum, AmpCh3_dBmControl.Value + (decimal)deltaAmp));
				if (numChannels > 3)
					AmpCh4_dBmControl.Value = Math.Max(AmpCh4_dBmControl.Minimum, Math.Min(AmpCh4_dBmControl.Maximum, AmpCh4_dBmControl.Value + (decimal)deltaAmp));
			}
            // Every channel gets one pulse mode: Marker by default, or Waveform when blanking is
            // checked.
            AgM938xOutputPulseModeEnum blankingMode = AgM938xOutputPulseModeEnum.AgM938xOutputPulseModeMarker;
            if ( pulseBlankingEnableCheckBox.Checked )
            {
                blankingMode = AgM938xOutputPulseModeEnum.AgM938xOutputPulseModeWaveform;
            }
            for ( int count = 0; count < numChannels; count++ )
            {
                M9381[count].RF.OutputPulseMode = blankingMode;
            }
			for ( int count = 0; count < numChannels; count++ )
			{
                double freqTemp = 1e9;
				switch ( count )
				{
					case 0:
                        // Each channel takes its own frequency control, converted from MHz to Hz,
                        // so 5200 becomes 5.2e9.
                        freqTemp = (double)FreqMHzControl.Value * 1e6;
						break;
					case 1:
                        freqTemp = (double)Freq2MHzControl.Value * 1e6;
						break;
					case 2:
                        freqTemp = (double)Freq3MHzControl.Value * 1e6;
						break;
					case 3:
                        freqTemp = (double)Freq4MHzControl.Value * 1e6;
						break;
				}
                M9381[count].RF.Frequency = freqTemp;
                double ampTemp = -99.0;
                switch (count)
                {
                    case 0:
                        ampTemp = (double)Amp_dBmControl.Value;
                        break;
                    case 1:
                        ampTemp = (double)AmpCh2_dBmControl.Value;
                        break;
                    case 2:
                        ampTemp = (double)AmpCh3_dBmControl.Value;
                        break;
                    case 3:
                        ampTemp = (double)AmpCh4_dBmControl.Value;
                        break;
                }
                // Output and modulation state come from shared check boxes and are the same for
                // every channel; Apply sends the lot at once.
                M9381[count].RF.Level = ampTemp;
                // Turn the RF ON or OFF
                M9381[count].RF.OutputEnabled = RfEnableControl.Checked;
                // Turn the Modulation ON or OFF
                M9381[count].Modulation.Enabled = ModEnableControl.Checked;
                // Apply all the changes
                M9381[count].Apply();
            }
        }

        #endregion
        #region Waveform loading routines

        /// <summary>
        /// Picks the waveform and sequence CSV files in the application folder by channel count and
        /// rebuilds both lists. Waveforms load first, and the sequence lines name waveforms by
        /// their arb names.
        /// </summary>
        private void loadDefaultWaveforms()
        {
            waveformListBox.Items.Clear();
            sequenceListBox.Items.Clear();
            // Stop waveform play back
            stopPlayback();

            // A count outside 1 to 4 loads nothing.
            switch (numChannels)
            {
                case 1:
                    LoadWaveformsFromFile(Application.StartupPath + @"\Single Channel Waveforms.csv");
                    LoadSequencesFromFile(Application.StartupPath + @"\Single Channel Sequences.csv");
                    break;
                case 2:
                    LoadWaveformsFromFile(Application.StartupPath + @"\Dual Channel Waveforms.csv");
                    LoadSequencesFromFile(Application.StartupPath + @"\Dual Channel Sequences.csv");
                    break;
                case 3:
                    LoadWaveformsFromFile(Application.StartupPath + @"\Three Channel Waveforms.csv");
                    LoadSequencesFromFile(Application.StartupPath + @"\Three Channel Sequences.csv");
                    break;
                case 4:
                    LoadWaveformsFromFile(Application.StartupPath + @"\Four Channel Waveforms.csv");
                    LoadSequencesFromFile(Application.StartupPath + @"\Four Channel Sequences.csv");
                    break;
            }
            updateWaveformListUI();
            updateSequenceListUI();
            // Selects the first waveform. An empty list makes this throw, and initButton_Click
            // catches and shows that error.
            waveformListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Asks for one file per channel, loads them as one named multi-channel waveform, and plays
        /// it when modulation is on.
        /// </summary>
        private void loadWaveformButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Signal Studio files (*.wfm)|*.wfm|WAVEFORM files (*.WAVEFORM)|*.WAVEFORM|All files (*.*)|*.*";
            openFileDialog1.FileName = "";
            openFileDialog1.Title = "Select waveform for Channel 1";
            openFileDialog1.ShowDialog();
            wfFileChan1Box.Text = openFileDialog1.FileName;
            if (numChannels > 1)
            {
                openFileDialog1.Title = "Select waveform for Channel 2";
                openFileDialog1.ShowDialog();
                wfFileChan2Box.Text = openFileDialog1.FileName;
            }
            if (numChannels > 2)
            {
                openFileDialog1.Title = "Select waveform for Channel 3";
                openFileDialog1.ShowDialog();
                wfFileChan3Box.Text = openFileDialog1.FileName;
            }
            if (numChannels > 3)
            {
                openFileDialog1.Title = "Select waveform for Channel 4";
                openFileDialog1.ShowDialog();
                wfFileChan4Box.Text = openFileDialog1.FileName;
            }
            try
            {
                FileInfo fInfo1 = new FileInfo(wfFileChan1Box.Text);
                FileInfo fInfo2 = null;
                if (numChannels > 1)
                    fInfo2 = new FileInfo(wfFileChan2Box.Text);
                FileInfo fInfo3 = null;
                if (numChannels > 2)
                    fInfo3 = new FileInfo(wfFileChan3Box.Text);
                FileInfo fInfo4 = null;
                if (numChannels > 3)
                    fInfo4 = new FileInfo(wfFileChan4Box.Text);
                // Playback is stopped on every channel before the arb memory changes.
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Modulation.Stop();
                ArrayList fileName = new ArrayList();
                for (int count = 0; count < numChannels; count++)
                {
                    string dirName = "";
                    string name = "";
                    switch (count)
                    {
                        case 0:
                            dirName = fInfo1.DirectoryName;
                            name = fInfo1.Name;
                            break;
                        case 1:
                            dirName = fInfo2.DirectoryName;
                            name = fInfo2.Name;
                            break;
                        case 2:
                            dirName = fInfo3.DirectoryName;
                            name = fInfo3.Name;
                            break;
                        case 3:
                            dirName = fInfo4.DirectoryName;
                            name = fInfo4.Name;
                            break;
                    }
                    fileName.Add(name);
                }
                // Only channel 1's folder is passed, so the other channels' file names are looked
                // up in that same folder. The trailing backslash is needed because the loader
                // joins folder and name by plain concatenation.
                LoadWaveforms(M9381, newWaveformNameTextBox.Text.ToString(), fInfo1.DirectoryName + @"\", fileName);
                updateWaveformListUI();
                // Selecting the new name makes it the waveform that playWaveform reads.
                waveformListBox.SelectedItem = newWaveformNameTextBox.Text.ToString();
                if (ModEnableControl.Checked)
                    playWaveform();
                testStatusLabel.Text = "Waveform " + newWaveformNameTextBox.Text.ToString() + " Loaded chan 1: " + fInfo1.Name;
                if (numChannels > 1)
                    testStatusLabel.Text = testStatusLabel.Text + " chan 2: " + fInfo2.Name;
                if (numChannels > 2)
                    testStatusLabel.Text = testStatusLabel.Text + " chan 3: " + fInfo3.Name;
                if (numChannels > 3)
                    testStatusLabel.Text = testStatusLabel.Text + " chan 4: " + fInfo4.Name;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
        #region VSG routines (example)
        /// <summary>
        /// Stops every open channel. An error on one channel is shown and skips the remaining
        /// channels, and the status text is set either way.
        /// </summary>
        private void stopPlayback()
        {
            try
            {
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Modulation.Stop();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            testStatusLabel.Text = "Waveform playback stopped";
        }
        /// <summary>
        /// Starts the chosen waveform or sequence on all channels together. It first plays a
        /// zero-sample arb on each channel, runs the power search with RF blanked and keeps each
        /// result, then stops and applies those results. Finally it arms every channel on the
        /// external trigger and fires one pulse from the reference module.
        /// </summary>
        private void playWaveform()
        {
            try
            {
                // Stop the waveform playback
                stopPlayback();
                String sequenceHandle = "";
                String sequenceHandle2 = "";
                int itemNum = 0;
                // itemNum is the 1-based list position; it is used only in sequence mode, to pick
                // the stored RMS and scale.
                if (continuousRadioButton.Checked)
                {
                    itemNum = waveformListBox.SelectedIndex + 1;
                }
                else
                {
                    itemNum = sequenceListBox.SelectedIndex + 1;
                    sequenceHandle2 = sequenceListBox.SelectedItem.ToString();
                }
                // The waveform list is read in both modes, so a waveform must be selected even for
                // sequence playback.
                mWaveformHandle = waveformListBox.SelectedItem.ToString();
                if (continuousRadioButton.Checked)
                {
                    // Waveform mode uses a shared arb named "zeros", rebuilt below from the
                    // selected waveform's rate and RMS. Sequence mode uses the "<sequence>zeros"
                    // arb that createSequence already made.
                    sequenceHandle = "zeros";
                }
                else
                {
                    sequenceHandle = sequenceHandle2 + "zeros";
                }
                System.Threading.Thread.Sleep(100);
                double rmsValue = 0.0;
                double scaleFactor = 0.0;
                double sampleRate = 0.0;
                AgM938xMarkerEnum arbAlcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                AgM938xMarkerEnum arbRfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                if (continuousRadioButton.Checked)
                {
                    for (int count = 0; count < numChannels; count++)
                    {
                        M9381[count].Modulation.IQ.ArbInformation(mWaveformHandle, ref sampleRate, ref rmsValue, ref scaleFactor, ref arbAlcMarker, ref arbRfMarker);
                        createZerosWaveform(ref M9381[count], sequenceHandle, sampleRate, rmsValue, scaleFactor);
                    }
                }
                else
                {
                    // seqRMSValues runs parallel to the sequence list, so position itemNum-1 holds
                    // this sequence's first-waveform RMS.
                    rmsValue = (double)seqRMSValues[itemNum - 1];
                    scaleFactor = (double)seqScaleValues[itemNum - 1];
                }
                // The zero arb starts on the manual event, so the power search below runs on it.
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Modulation.PlayArb(sequenceHandle, AgM938xStartEventEnum.AgM938xStartEventManual);
                System.Threading.Thread.Sleep(100);
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Calibration.PowerSearch.BlankRFDuringSearch = true;
                double[] powerSearchCal = new double[numChannels];
                double[] powerSearchSettings = new double[numChannels];
                // Keeps one calibration result and one setting per channel; they are reapplied
                // once playback has stopped.
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Calibration.PowerSearch.DoPowerSearch(ref powerSearchCal[count], ref powerSearchSettings[count]);
                // Stop the current waveform
                stopPlayback();
                System.Threading.Thread.Sleep(100);
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Calibration.PowerSearch.UsePowerSearchResult(powerSearchCal[count], powerSearchSettings[count]);


                // Set up the 9300 to run it's trigger
                M9300.ReferenceBase2.ProgrammableOutputTrigger2.Destination 
                    = AgM9300TriggerEnum.AgM9300TriggerImmediate;
                // The output trigger is first set to immediate and applied. It is then moved to
                // the routed line (triggerToSource + 2 as an enum) with a 100 µs pulse and applied
                // again.
                M9300.Apply();
                M9300.ReferenceBase2.ProgrammableOutputTrigger2.Destination 
                    = (AgM9300TriggerEnum)(triggerToSource + 2);
                M9300.ReferenceBase2.ProgrammableOutputTrigger2.PulseWidth = 100e-6;
                M9300.Apply();

                // All generators are armed on the external trigger before the pulse is fired.
                if (continuousRadioButton.Checked)
                {
                    for (int count = 0; count < numChannels; count++)
                        M9381[count].Modulation.PlayArb(mWaveformHandle, AgM938xStartEventEnum.AgM938xStartEventExternal);
                    System.Threading.Thread.Sleep(100);
                }
                else
                {
                    // In sequence mode, the stored scale factor is set on every channel before the
                    // sequence is armed.
                    for (int count = 0; count < numChannels; count++)
                        M9381[count].Modulation.Scale = scaleFactor;

                for (int count = 0; count < numChannels; count++)
                    M9381[count].Modulation.Sequence.Play(sequenceHandle2, AgM938xStartEventEnum.AgM938xStartEventExternal);

                    System.Threading.Thread.Sleep(100);
                }
                // One pulse from the reference module starts all armed channels together.
                M9300.ReferenceBase2.ProgrammableOutputTrigger2.GenerateTrigger();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            testStatusLabel.Text = "Waveform playback initiated";
        }
        /// <summary>
        /// Uploads five zero I/Q pairs (ten interleaved values) under wfName after removing any arb
        /// already using that name. The given RMS is stored with it so the level matches the real
        /// waveform. scaleFactor is not used; the upload passes 1.
        /// </summary>
        private void createZerosWaveform(ref IAgM938xEx vsg, string wfName, double sampleRate, double rmsValue, double scaleFactor)
        {
            double[] waveformData = new double[10] { 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f };

            vsg.Modulation.IQ.RemoveArb(wfName);
            vsg.Modulation.IQ.UploadArbDoubles(wfName, ref waveformData, sampleRate, rmsValue, 1);

        }
        #endregion
        #region PXI Chassis Routines

        /// <summary>
        /// Scans the PXI chassis to learn generator addresses and trigger lines, then opens the
        /// reference module and each generator and drains their error queues. It adds trigger
        /// routing hints, optionally connects the VSA application, and writes default output
        /// settings. Three separate try blocks mean a failure in one stage is shown and the next
        /// stage still runs.
        /// </summary>
        public void initHardware()
        {
            int ec = -1;
            string em = string.Empty;
            bool overRange = true;
            bool idquery = false;
            // The driver option strings take the simulate flag that Init copied from its check
            // box.
            string options1 = string.Format("QueryInstrStatus=true, Simulate={0}, M9381Setup= Model=M9381A, Trace=false", (simulateHardware == true ? "true" : "false"));
            string options2 = string.Format("QueryInstrStatus=true, Simulate={0}, M9300Setup= Model=, Trace=false", (simulateHardware == true ? "true" : "false"));

            use89600VSA = useVSACheckBox.Checked;
            useVSACheckBox.Enabled = false;
            // Fresh, empty lists replace any earlier ones.
            waveforms = new ArrayList();
            sequences = new ArrayList();

            try
            {
                /*  Autobot Code*/
                
                ResponseLogger returnVal = new ResponseLogger();

                // The software prerequisite check only warns; it does not stop the start-up.
                Prereq.PrereqChecker.SystemSupportsMinimumSoftware(returnVal);
                if ( !returnVal.Passed )
                {
                    MessageBox.Show("Recommended software versions not met: " + returnVal.ToString());
                }

                VirtualChassis[] virtualChassis = Agilent.Autobot.Lib.VirtualChassisBuilder.VirtualizePxiDevices();
                
                int chassisNum = 0;
                foreach ( Agilent.Autobot.Lib.VirtualChassis vChas in virtualChassis )
                {

                    hardwareDetailsTextBox.Text += "Chassis " + chassisNum + Environment.NewLine;
                    vChas.IdentifyDevices();
                    // numChannels is overwritten by the source count of each chassis that has any
                    // sources, so the last such chassis decides it.
                    if ( vChas.Sources.Count > 0 )
                    {
                        hardwareDetailsTextBox.Text += "Number of M9381A VSGs: " + vChas.Sources.Count + Environment.NewLine;
                        numChannels = vChas.Sources.Count;
                    }
                    if (vChas.Receivers.Count > 0)
                    {
                        hardwareDetailsTextBox.Text += "Number of M9391A VSAs: " + vChas.Receivers.Count + Environment.NewLine;
                    }
                    vChas.ConfigureChassis();
                    returnVal = new ResponseLogger();
                    vChas.SetupDevice(returnVal);

                    if (!returnVal.Passed)
                    {
                        MessageBox.Show("Failure routing triggers on chassis: " + returnVal.ToString());
                    }
                    vChas.CloseDevice();

                    // count restarts at 0 for each chassis, and the per-source arrays have four
                    // slots.
                    int count = 0;
                    foreach (VirtualSource vs in vChas.Sources)
                    {
                        sourceExtTrig[count] = vs.ExtTrigInput;
                        sourceALCTrig[count] = vs.AlcHoldTrig;
                        // A source without a listen trigger leaves its referenceListenTrig entry
                        // unchanged, 0 at start, and that value still feeds the +2 trigger mapping
                        // below.
                        if (vs.UseReferenceListenTrig)
                        {
                            referenceListenTrig[count] = vs.ReferenceListenTrig;
                        }
                        M9381resource[count] = vs.GetVisaAddress();
                        count++;
                    }
                    // The slot 10 reference supplies both the trigger line and the address used to
                    // open M9300.
                    VirtualReference vRef = vChas.GetSlot10Ref();
                    if ( vRef != null )
                    {
                        if ( vRef.UseBackplaneExtTrig )
                        {
                            triggerToSource = vRef.BackplaneExtTrig;
                        }

                        M9300resource = vRef.GetVisaAddress();
                    }

                    chassisNum ++;
                }
                /*  End Autobot Code*/

                // Initialize the appropriate number of VSGs
                for (int count = 0; count < numChannels; count ++ )
                {
                    // Only slots below numChannels get driver objects; higher slots stay null.
                    M9381[count] = new AgM938xClass();
                }
                M9300 = new AgM9300Class();
                M9300.Initialize(M9300resource,overRange,idquery,options2);
                // Reads queued errors and prints each one until the driver reports code 0.
                do
                {
                    M9300.Utility.ErrorQuery(ref ec, ref em);
                    if (ec != 0)
                        System.Console.WriteLine(em);

                } while (ec != 0);
                for (int count = 0; count < numChannels; count++)
                {
                    M9381[count].Initialize(M9381resource[count],overRange, idquery, options1);
                    hardwareDetailsTextBox.Text += "VSG address = " + M9381resource[count] + " initialized" + Environment.NewLine;
                    do
                    {
                        M9381[count].Utility.ErrorQuery(ref ec, ref em);
                        if (ec != 0)
                            System.Console.WriteLine(em);
                    } while (ec != 0);
                }
                // Set the triggers in the VSGs
                for (int count = 0; count < numChannels; count++)
                {
					// Each generator gets two routing hints, built from its ALC trigger line and
					// its external trigger line as found by the chassis scan.
					M9381[count].System.PXIResources.AddHint("M9311A", "M9310A", "ALC TRIGGER", 
						AgM938xPXIResourceTypeEnum.AgM938xPXIResourceTrig, (AgM938xPXIResourcesEnum)sourceALCTrig[count]);
					M9381[count].System.PXIResources.AddHint("M9301A", "M9311A", "EXTERNAL TRIGGER", 
						AgM938xPXIResourceTypeEnum.AgM938xPXIResourceTrig, (AgM938xPXIResourcesEnum)sourceExtTrig[count]);
      			}
            }
            catch (Exception ex)
            {
                string msg = "Error initializing hardware: " + ex.Message;
                MessageBox.Show(msg);
            }
					  
            if ( use89600VSA )
			{
                try
                {
                    vsa = ApplicationFactory.Create();
                    // vsaIsCreated is true only when the first call returns null and a new
                    // instance is requested with true.
                    vsaIsCreated = false;
                    if (vsa == null)
                    {
                        vsa = ApplicationFactory.Create(true);
                        vsaIsCreated = true;
                    }
                    vsa.IsVisible = true;
                    vsa.Title = "MIMO PXI VSA Demo";

                    Calibration cal;
                    cal = vsa.Hardware.Configurations[0].Calibration;
                    // Auto calibration is turned off in the first hardware configuration.
                    cal.IsAutoCalibrateEnabled = false;

                    // Setup up the VSA
                    vsa.Display.Preset();
                    // The measurement is reset, paused and set to single, so measEVM and measSEM
                    // start each run themselves.
                    vsa.Measurements.Reset();
                    vsa.Measurements.SelectedItem.Pause();
                    vsa.Measurements.SelectedItem.IsContinuous = false;
                }
                catch (Exception ex)
                {
                    string msg = "Error initializing 89600 VSA software: " + ex.Message;
                    MessageBox.Show(msg);
                }
			}
            // Set up some default values
            try
            {
                // These defaults are set without Apply. They reach the hardware when
                // readGuiControls applies each channel, which Init does next.
                for (int count = 0; count < numChannels; count++)
                    M9381[count].ALC.Enabled = false;
                Boolean rfEnableState = RfEnableControl.Checked;
                for (int count = 0; count < numChannels; count++)
                    M9381[count].RF.OutputEnabled = rfEnableState;

                AgM938xOutputPulseModeEnum blankingMode = 
                    AgM938xOutputPulseModeEnum.AgM938xOutputPulseModeMarker;
                if ( pulseBlankingEnableCheckBox.Checked )
                {
                    blankingMode = 
                        AgM938xOutputPulseModeEnum.AgM938xOutputPulseModeWaveform;
                }
                for ( int count = 0; count < numChannels; count++ )
                {
                    M9381[count].RF.OutputPulseMode = blankingMode;
                }
                // The external trigger listens on referenceListenTrig + 2, cast to the trigger
                // enum, with positive slope and the timeout values shown.
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Triggers.ExternalTrigger.Configure(true, .01, 0.5, AgM938xTriggerSlopeEnum.AgM938xTriggerSlopePositive, 
                        (AgM938xTriggerEnum)(referenceListenTrig[count] + 2), 
                        AgM938xTriggerTerminationEnum.AgM938xTriggerTerminationEnable, 10000, 
                        AgM938xTimeoutModeEnum.AgM938xTimeoutReset);    

                Boolean modEnableState = ModEnableControl.Checked;
                for (int count = 0; count < numChannels; count++)
                    M9381[count].Modulation.Enabled = modEnableState;

                for (int count = 0; count < numChannels; count++ )
                    M9381[count].Modules.Synthesizer.PLLMode = AgM938xSynthesizerPLLModeEnum.AgM938xSynthesizerPLLModeFixed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Closes and drops each generator and the reference module that report themselves
        /// initialized. A driver object that is not initialized is left in its slot.
        /// </summary>
        public void closePxiHardware()
        {
            try
            {
                for ( int count = 0; count < numChannels; count ++ )
                {
                    if ( M9381[count] != null )
                    {
                        if ( M9381[count].Initialized )
                        {
                            M9381[count].Close();
                            M9381[count] = null;
                        }
                    }
                }
                if (M9300 != null)
                {
                    if (M9300.Initialized)
                    {
                        M9300.Close();
                        M9300 = null;
                    }
                }
				// The VSA title is cleared, and the application is quit only if this program
				// created it.
				if ( use89600VSA )
				{
                    vsa.Title = "";
                    if (vsaIsCreated)
						vsa.Quit();
				}
                // mInitComplete is cleared only if nothing above threw.
                mInitComplete = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Builds a two-step sequence on one generator: the waveform repeated numReps times, then
        /// one pass of a zero arb named "&lt;sequence&gt;zeros" made with the waveform's rate and
        /// RMS. RMS and scale are appended to the shared lists only for channel 1's generator,
        /// which gives one entry per sequence.
        /// </summary>
        public void createSequence(ref IAgM938xEx vsg, string sequenceName, string waveformName, int numReps)
        {
            // Any existing sequence of the same name is removed first, so building again replaces
            // it.
            vsg.Modulation.Sequence.Remove(sequenceName);
            string zerosName = sequenceName + "zeros";

            double rmsValue = 0.0;
            double scaleFactor = 0.0;
            double sampleRate = 0.0;
            AgM938xMarkerEnum arbAlcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
            AgM938xMarkerEnum arbRfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
            vsg.Modulation.IQ.ArbInformation(waveformName, ref sampleRate, ref rmsValue, ref scaleFactor, ref arbAlcMarker, ref arbRfMarker);
            if (vsg.Equals(M9381[0]))
            {
                seqRMSValues.Add(rmsValue);
                seqScaleValues.Add(scaleFactor);
            }
            createZerosWaveform(ref vsg, zerosName, sampleRate, rmsValue, scaleFactor);

            vsg.Modulation.Sequence.Create(sequenceName);
            // The sequence's RMS power comes from the waveform read above.
            vsg.Modulation.RmsPower = rmsValue;
            vsg.Modulation.Sequence.AddStep("Step1");
            vsg.Modulation.Sequence.AddSegment(waveformName);
            vsg.Modulation.Sequence.StepRepetitions = numReps;
            vsg.Modulation.Sequence.AddStep("Step2");
            vsg.Modulation.Sequence.AddSegment(zerosName);
            vsg.Modulation.Sequence.StepRepetitions = 1;
            // NextStep is given the zeros step.
            vsg.Modulation.Sequence.NextStep("Step2");
            vsg.Modulation.Sequence.End();
        }
        /// <summary>
        /// Same as the single-waveform form, but with two waveform steps before the zero step. RMS,
        /// scale and the zero arb's settings all come from the first waveform.
        /// </summary>
        public void createSequence(ref IAgM938xEx vsg, string sequenceName, string waveformName1, int numReps1, string waveformName2, int numReps2)
        {
            vsg.Modulation.Sequence.Remove(sequenceName);
            string zerosName = sequenceName + "zeros";

            double rmsValue = 0.0;
            double scaleFactor = 0.0;
            double sampleRate = 0.0;
            AgM938xMarkerEnum arbAlcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
            AgM938xMarkerEnum arbRfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
            vsg.Modulation.IQ.ArbInformation(waveformName1, ref sampleRate, ref rmsValue, ref scaleFactor, ref arbAlcMarker, ref arbRfMarker);
            if (vsg.Equals(M9381[0]))
            {
                seqRMSValues.Add(rmsValue);
                seqScaleValues.Add(scaleFactor);
            }
            createZerosWaveform(ref vsg, zerosName, sampleRate, rmsValue, scaleFactor);

            vsg.Modulation.Sequence.Create(sequenceName);
            vsg.Modulation.RmsPower = rmsValue;
            vsg.Modulation.Sequence.AddStep("Step1");
            vsg.Modulation.Sequence.AddSegment(waveformName1);
            vsg.Modulation.Sequence.StepRepetitions = numReps1;
            vsg.Modulation.Sequence.AddStep("Step2");
            vsg.Modulation.Sequence.AddSegment(waveformName2);
            vsg.Modulation.Sequence.StepRepetitions = numReps2;
            vsg.Modulation.Sequence.AddStep("Step3");
            vsg.Modulation.Sequence.AddSegment(zerosName);
            vsg.Modulation.Sequence.StepRepetitions = 1;
            vsg.Modulation.Sequence.NextStep("Step3");
            vsg.Modulation.Sequence.End();
        }
        /// <summary>
        /// Uploads one file to a generator under arbReference, choosing the reader by what the file
        /// name contains; the match is case-sensitive, and a name matching no case uploads nothing.
        /// Errors are shown, not rethrown, so the caller carries on.
        /// </summary>
        public void loadVsgWaveform(ref IAgM938xEx vsg, String filePath, string fileName, string arbReference)
        {
            try
            {
                // These two types go straight to the driver's own file upload.
                if ((fileName.Contains(".wfm")) || (fileName.Contains(".SECUREWAVE")))
                {
                    vsg.Modulation.IQ.UploadArbAgilentFile(arbReference, filePath + fileName);
                }
                else if (fileName.Contains(".WAVEFORM"))
                {
                    AgM938xMarkerEnum rfMarker, alcMarker;
                    FileInfo info = new FileInfo(filePath + fileName);
                    // Each value is a 2-byte integer, so a 4000-byte file gives 2000 values, or
                    // 1000 I/Q pairs.
                    long newSize = info.Length / 2;
                    FileStream waveformStream = new FileStream(filePath + fileName, FileMode.Open);
                    BinaryReader waveformread = new BinaryReader(waveformStream);
                    double[] waveformData = new double[newSize];
                    byte[] buffer = new byte[2];
                    for (int count = 0; count < newSize; count++)
                    {
                        buffer = waveformread.ReadBytes(2);
                        // The file stores the high byte first, and reversing the bytes lets
                        // BitConverter read them on a little-endian host. Dividing by 32768 maps
                        // the value into -1 to +1: bytes 0x40 0x00 give 16384, which becomes 0.5.
                        Array.Reverse(buffer);
                        waveformData[count] = BitConverter.ToInt16(buffer, 0) / 32768.0;
                    }
                    waveformread.Close();
                    waveformStream.Close();

                    // Read the markers
                    string markerFile = fileName.Replace(".WAVEFORM", ".MARKERS");
                    FileStream markStream = new FileStream(filePath + markerFile, FileMode.Open);
                    BinaryReader markRead = new BinaryReader(markStream);
                    // The marker file is read as one byte per I/Q pair, newSize/2 bytes.
                    byte[] markerData = new byte[newSize / 2];
                    for (int count = 0; count < newSize / 2; count++)
                    {
                        markerData[count] = markRead.ReadByte();
                    }
                    markRead.Close();
                    markStream.Close();

                    string signalStudioSettingsFile = fileName.Replace(".WAVEFORM", ".HEADER");
                    // Read whole, so a bad line that throws leaves no file open.
                    MemoryStream headerStream = new MemoryStream(File.ReadAllBytes(filePath + signalStudioSettingsFile));
                    BinaryReader headerRead = new BinaryReader(headerStream);
                    // The header is read in this order: 50 bytes skipped, an 8-byte big-endian
                    // double sample rate, 4 bytes skipped, the RF marker byte, 1 byte skipped, the
                    // ALC marker byte, 8 bytes skipped, an 8-byte double RMS value, and a 4-byte
                    // float scale.
                    for (int count = 0; count < 50; count++)
                    {
                        headerRead.ReadByte();
                    }
                    buffer = new byte[8];

                    buffer = headerRead.ReadBytes(8);
                    Array.Reverse(buffer);
                    arbSampleRate = BitConverter.ToDouble(buffer, 0);
                    // A negative sample rate is replaced by 125e6.
                    if (arbSampleRate < 0)
                        arbSampleRate = 125e6;
                    for (int count = 0; count < 4; count++)
                    {
                        headerRead.ReadByte();
                    }
                    // Marker bytes 1 to 4 map to M1 to M4; any other value means no marker.
                    switch (headerRead.ReadByte())
                    {
                        case 1:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }

                    headerRead.ReadByte();
                    switch (headerRead.ReadByte())
                    {
                        case 1:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }
                    for (int count = 0; count < 8; count++)
                    {
                        headerRead.ReadByte();
                    }
                    buffer = headerRead.ReadBytes(8);
                    Array.Reverse(buffer);
                    // The stored value x becomes -20·log10(x) dB, so 0.5 gives about 6.02.
                    arbRmsValue = -20.0 * Math.Log10(BitConverter.ToDouble(buffer, 0));
                    buffer = new byte[4];
                    buffer = headerRead.ReadBytes(4);
                    Array.Reverse(buffer);
                    // The scale is stored in percent, so 70 becomes 0.7; a negative value becomes
                    // 0.9.
                    arbScale = BitConverter.ToSingle(buffer, 0) / 100.0f;
                    if (arbScale < 0)
                        arbScale = 0.9;

                    headerRead.Close();
                    headerStream.Close();

                    vsg.Modulation.IQ.UploadArbDoublesWithMarkers(arbReference, ref waveformData, ref markerData, arbSampleRate, arbRmsValue, arbScale, rfMarker, alcMarker);
                }
                else if (fileName.Contains(".bin"))
                {
                    AgM938xMarkerEnum rfMarker, alcMarker;
                    FileInfo info = new FileInfo(filePath + fileName);
                    // A .bin file holds 8-byte doubles in the little-endian order BinaryReader
                    // reads, so a 16000-byte file gives 2000 values.
                    long newSize = info.Length / 8;
                    FileStream waveformStream = new FileStream(filePath + fileName, FileMode.Open);
                    BinaryReader waveformread = new BinaryReader(waveformStream);
                    double[] waveformData = new double[newSize];
                    for (int count = 0; count < newSize; count++)
                    {
                        waveformData[count] = waveformread.ReadDouble();
                    }
                    waveformread.Close();
                    waveformStream.Close();

                    // Read the markers
                    string markerFile = fileName.Replace(".bin", ".MARKERS");
                    FileStream markStream = new FileStream(filePath + markerFile, FileMode.Open);
                    BinaryReader markRead = new BinaryReader(markStream);
                    byte[] markerData = new byte[newSize / 2];
                    for (int count = 0; count < newSize / 2; count++)
                    {
                        markerData[count] = markRead.ReadByte();
                    }
                    markRead.Close();
                    markStream.Close();

                    string signalStudioSettingsFile = fileName.Replace(".bin", ".ReadMe");
                    // Read whole, so a bad line that throws leaves no file open.
                    MemoryStream headerStream = new MemoryStream(File.ReadAllBytes(filePath + signalStudioSettingsFile));
                    TextReader headerRead = new StreamReader(headerStream);
                    // The ReadMe is read as four lines in fixed order: sample rate, RMS in dB,
                    // pulse marker, then ALC hold marker. Each label is stripped and the rest
                    // converted. A missing line leaves line null, and the Replace call throws.
                    string line = headerRead.ReadLine();
                    arbSampleRate = Convert.ToDouble(line.Replace("Sample Rate (Hz):", "").TrimStart(" ".ToCharArray()));
                    line = headerRead.ReadLine();
                    arbRmsValue = Convert.ToDouble(line.Replace("RMS (dB):", "").TrimStart(" ".ToCharArray()));
                    line = headerRead.ReadLine();
                    switch (Convert.ToInt32(line.Replace("Pulse Marker:", "").TrimStart(" ".ToCharArray())))
                    {
                        case 1:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }
                    line = headerRead.ReadLine();
                    switch (Convert.ToInt32(line.Replace("ALC Hold Marker: ", "")))
                    {
                        case 1:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }
                    headerRead.Close();
                    headerStream.Close();

                    // arbScale is not read from the ReadMe, so the upload uses its current value.
                    vsg.Modulation.IQ.UploadArbDoublesWithMarkers(arbReference, ref waveformData, ref markerData, arbSampleRate, arbRmsValue, arbScale, rfMarker, alcMarker);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Uploads a time slice of a .WAVEFORM or .bin file under arbReference + "Short". startTime
        /// and timeToLoad are in seconds. The header is read first because its sample rate turns
        /// those times into value counts.
        /// </summary>
        public void loadShortVsgWaveform(ref IAgM938xEx vsg, string filePath, string fileName, double startTime, double timeToLoad, string arbReference)
        {
            try
            {
                if ((fileName.Contains(".wfm")) || (fileName.Contains(".SECUREWAVE")))
                {
                    // Files handled by the driver's own upload cannot be cut, so they are refused
                    // with an exception that the catch below shows.
                    Exception ex = new Exception("Can not load short version of Signal Studio Waveform");
                    throw ex;
                }
                else if (fileName.Contains(".WAVEFORM"))
                {
                    AgM938xMarkerEnum rfMarker, alcMarker;
                    // Start by reading the file header to get the sample rate and rms level

                    string signalStudioSettingsFile = fileName.Replace(".WAVEFORM", ".HEADER");
                    // Read whole, so a bad line that throws leaves no file open.
                    MemoryStream headerStream = new MemoryStream(File.ReadAllBytes(filePath + signalStudioSettingsFile));
                    BinaryReader headerRead = new BinaryReader(headerStream);
                    for (int count = 0; count < 50; count++)
                    {
                        headerRead.ReadByte();
                    }
                    byte[] buffer = new byte[8];

                    buffer = headerRead.ReadBytes(8);
                    Array.Reverse(buffer);
                    arbSampleRate = BitConverter.ToDouble(buffer, 0);
                    for (int count = 0; count < 4; count++)
                    {
                        headerRead.ReadByte();
                    }
                    switch (headerRead.ReadByte())
                    {
                        case 1:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }

                    headerRead.ReadByte();
                    switch (headerRead.ReadByte())
                    {
                        case 1:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }
                    for (int count = 0; count < 8; count++)
                    {
                        headerRead.ReadByte();
                    }
                    buffer = headerRead.ReadBytes(8);
                    Array.Reverse(buffer);
                    arbRmsValue = -20.0 * Math.Log10(BitConverter.ToDouble(buffer, 0));

                    buffer = new byte[4];
                    buffer = headerRead.ReadBytes(4);
                    Array.Reverse(buffer);
                    arbScale = BitConverter.ToSingle(buffer, 0) / 100.0f;

                    headerRead.Close();
                    headerStream.Close();

                    // Now read the waveform and markers

                    FileInfo info = new FileInfo(filePath + fileName);
                    long fileSize = info.Length / 2;
                    // Run time counts I/Q pairs: the value count is halved by integer division and
                    // then divided by the rate. A 2,000,000-byte file gives 1,000,000 values,
                    // 500,000 pairs, and 0.5 s at 1e6 samples/s.
                    double fileRunTime = fileSize / 2 / arbSampleRate;
                    // The slice must end within the file: startTime 0.1 with timeToLoad 0.3 needs
                    // 0.4 s.
                    if (fileRunTime < (timeToLoad + startTime))
                    {
                        Exception ex = new Exception("Waveform shorter than requested time");
                        throw ex;
                    }
                    // Each sample is two values, so 0.2 s at 1e6 samples/s loads 400,000 values,
                    // and a startTime of 0.1 skips the first 200,000 values.
                    fileSize = (long)(timeToLoad * arbSampleRate * 2.0);
                    int startPoint = (int)(startTime * arbSampleRate * 2.0);

                    FileStream waveformStream = new FileStream(filePath + fileName, FileMode.Open);
                    BinaryReader waveformread = new BinaryReader(waveformStream);
                    double[] waveformData = new double[fileSize];
                    for (int count = 0; count < startPoint; count++)
                    {
                        waveformread.ReadBytes(2);
                    }
                    buffer = new byte[2];

                    for (int count = 0; count < fileSize; count++)
                    {
                        buffer = waveformread.ReadBytes(2);
                        Array.Reverse(buffer);
                        waveformData[count] = BitConverter.ToInt16(buffer, 0) / 32768.0;
                    }
                    waveformread.Close();
                    waveformStream.Close();

                    // Read the markers

                    string markerFile = fileName.Replace(".WAVEFORM", ".MARKERS");
                    FileStream markStream = new FileStream(filePath + markerFile, FileMode.Open);
                    BinaryReader markRead = new BinaryReader(markStream);
                    // One marker byte is read per loaded I/Q pair.
                    byte[] markerData = new byte[fileSize / 2];
                    for (int count = 0; count < fileSize / 2; count++)
                    {
                        markerData[count] = markRead.ReadByte();
                    }
                    markRead.Close();
                    markStream.Close();

                    // Upload to the hardware

                    vsg.Modulation.IQ.UploadArbDoublesWithMarkers(arbReference + "Short", ref waveformData, ref markerData, arbSampleRate, arbRmsValue, arbScale, rfMarker, alcMarker);

                }
                else if (fileName.Contains(".bin"))
                {
                    AgM938xMarkerEnum rfMarker, alcMarker;
                    // Start by reading the ReadMe file to get the sample rate and rms level

                    string signalStudioSettingsFile = fileName.Replace(".bin", ".ReadMe");
                    // Read whole, so a bad line that throws leaves no file open.
                    MemoryStream headerStream = new MemoryStream(File.ReadAllBytes(filePath + signalStudioSettingsFile));
                    TextReader headerRead = new StreamReader(headerStream);
                    string line = headerRead.ReadLine();
                    arbSampleRate = Convert.ToDouble(line.Replace("Sample Rate (Hz):", "").TrimStart(" ".ToCharArray()));
                    line = headerRead.ReadLine();
                    arbRmsValue = Convert.ToDouble(line.Replace("RMS (dB):", "").TrimStart(" ".ToCharArray()));
                    line = headerRead.ReadLine();
                    switch (Convert.ToInt32(line.Replace("Pulse Marker:", "").TrimStart(" ".ToCharArray())))
                    {
                        case 1:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            rfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }
                    line = headerRead.ReadLine();
                    switch (Convert.ToInt32(line.Replace("ALC Hold Marker: ", "")))
                    {
                        case 1:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM1;
                            break;
                        case 2:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM2;
                            break;
                        case 3:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM3;
                            break;
                        case 4:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerM4;
                            break;
                        default:
                            alcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
                            break;
                    }
                    headerRead.Close();
                    headerStream.Close();

                    // Now read the waveform and markers

                    FileInfo info = new FileInfo(filePath + fileName);
                    // For .bin files the values are 8 bytes; the run time counts I/Q pairs as above,
                    // and the same doubled-rate rule sets how many values to skip and load.
                    long fileSize = info.Length / 8;
                    double fileRunTime = fileSize / 2 / arbSampleRate;
                    if (fileRunTime < (timeToLoad + startTime))
                    {
                        Exception ex = new Exception("Waveform shorter than requested time");
                        throw ex;
                    }

                    fileSize = (long)(timeToLoad * arbSampleRate * 2.0);
                    int startPoint = (int)(startTime * arbSampleRate * 2.0);

                    FileStream waveformStream = new FileStream(filePath + fileName, FileMode.Open);
                    BinaryReader waveformread = new BinaryReader(waveformStream);
                    double[] waveformData = new double[fileSize];
                    for (int count = 0; count < startPoint; count++)
                    {
                        waveformread.ReadDouble();
                    }
                    for (int count = 0; count < fileSize; count++)
                    {
                        waveformData[count] = waveformread.ReadDouble();
                    }
                    waveformread.Close();
                    waveformStream.Close();

                    // Read the markers
                    string markerFile = fileName.Replace(".bin", ".MARKERS");
                    FileStream markStream = new FileStream(filePath + markerFile, FileMode.Open);
                    BinaryReader markRead = new BinaryReader(markStream);
                    byte[] markerData = new byte[fileSize / 2];
                    for (int count = 0; count < fileSize / 2; count++)
                    {
                        markerData[count] = markRead.ReadByte();
                    }
                    markRead.Close();
                    markStream.Close();

                    // Upload to the hardware

                    vsg.Modulation.IQ.UploadArbDoublesWithMarkers(arbReference + "Short", ref waveformData, ref markerData, arbSampleRate, arbRmsValue, arbScale, rfMarker, alcMarker);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        #endregion

        /// <summary>
        /// After Init, opens a monitor window for each open generator.
        /// </summary>
        private void monitorButton_Click(object sender, EventArgs e)
        {
            if (mInitComplete)
            {
                for (int count = 0; count < numChannels; count++)
                    new vsgMonitor(M9381[count]).Show();
            }
        }

        private void scaleOffsetBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void M9300ResourceStringBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void radioButton4_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void wfFileChan1Box_TextChanged(object sender, EventArgs e)
        {

        }

        private void AnalogBox_Enter(object sender, EventArgs e)
        {

        }

        private void label20_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Plays only after Init, and only with both modulation and RF enabled; otherwise the click
        /// does nothing.
        /// </summary>
        private void playWaveformButtonClicked(object sender, EventArgs e)
        {
            if ((mInitComplete) && (ModEnableControl.Checked) && (RfEnableControl.Checked))
            {
                playWaveform();
            }
        }

        /// <summary>
        /// Uses the numChannels field, which changes only at Init and Close, not the control's new
        /// value.
        /// </summary>
        private void numChannelsChanged(object sender, EventArgs e)
        {
            setupForNumChannels();
        }

        private void vsaEnableChanged(object sender, EventArgs e)
        {
            setupForNumChannels();
        }

        private void Label2_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Shows or hides the VSA window only when the VSA is in use and connected.
        /// </summary>
        private void enableDisplay(Boolean enableDisplay)
        {
            if (use89600VSA)
            {
                if (vsa != null)
                    vsa.IsVisible = enableDisplay;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            enableDisplay(vsaDisplayEnableCheckBox.Checked);
        }

        /// <summary>
        /// Both radio buttons raise this, so a switch calls it twice; the outcome depends only on
        /// the waveform button, so both calls agree.
        /// </summary>
        private void playbackModeChanged(object sender, EventArgs e)
        {
            if (continuousRadioButton.Checked)
            {
                waveformListBox.Enabled = true;
                sequenceListBox.Enabled = false;
            }
            else
            {
                sequenceListBox.Enabled = true;
                waveformListBox.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads both default files, which clears and rebuilds every waveform and sequence on the
        /// generators.
        /// </summary>
        private void repsChanged(object sender, EventArgs e)
        {
            loadDefaultWaveforms();
        }

        /// <summary>
        /// Builds a sequence from one or two chosen waveforms; the second is optional. An existing
        /// sequence of the same name is replaced on the generators, but the lists gain a further
        /// entry for it.
        /// </summary>
        private void createCustomSequence(object sender, EventArgs e)
        {
            try
            {
                string wf1Name = "";
                string wf2Name = "";

                if (newSeqWf1ComboBox.SelectedIndex > -1)
                    wf1Name = newSeqWf1ComboBox.SelectedItem.ToString();
                if (newSeqWf2ComboBox.SelectedIndex > -1)
                    wf2Name = newSeqWf2ComboBox.SelectedItem.ToString();
                // Without a first waveform, only a message is shown and nothing is built.
                if (wf1Name.Equals(""))
                    MessageBox.Show("Please select a waveform before creating a seuqence.");
                else
                {

                    string seqName = newSequenceNameTextBox.Text;
                    ArrayList sequenceSteps = new ArrayList();

                    sequenceSteps.Add(new SequenceStep(wf1Name, (int)newSeqWf1RepetitionsControl.Value));
                    if (!wf2Name.Equals(""))
                    {
                        sequenceSteps.Add(new SequenceStep(wf2Name, (int)newSeqWf2RepetitionsControl.Value));
                    }
                    LoadSequences(M9381, seqName, sequenceSteps);
                    updateSequenceListUI();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error creating custom sequence: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// The combo box is refilled on each click, so its choices match the current waveform list;
        /// clearing it also drops any earlier selection.
        /// </summary>
        private void clickWaveform1(object sender, EventArgs e)
        {
            ComboBox.ObjectCollection collection = newSeqWf1ComboBox.Items;
            collection.Clear();
            int numWaveforms = waveformListBox.Items.Count;
            for (int count = 0; count < numWaveforms; count++)
            {
                collection.Add(waveformListBox.Items[count]);
            }
        }
        private void clickWaveform2(object sender, EventArgs e)
        {
            ComboBox.ObjectCollection collection = newSeqWf2ComboBox.Items;
            collection.Clear();
            int numWaveforms = waveformListBox.Items.Count;
            for (int count = 0; count < numWaveforms; count++)
            {
                collection.Add(waveformListBox.Items[count]);
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves an empty name and returns. LoadWaveformsFromFile also
        /// resets all sequences, so the sequence list is refreshed and ends up empty.
        /// </summary>
        private void loadWaveformsFromConfigFileButtonClicked(object sender, EventArgs e)
        {
            string configFilename = "";
            openFileDialog1.Filter = "Comma-Separated files (*.csv)|*.csv";
            openFileDialog1.FileName = "";
            openFileDialog1.InitialDirectory = Application.StartupPath;
            openFileDialog1.Title = "Select waveform config file";
            openFileDialog1.ShowDialog();
            configFilename = openFileDialog1.FileName;
            if (configFilename.Equals(""))
                return;
            LoadWaveformsFromFile(configFilename);
            updateWaveformListUI();
            updateSequenceListUI();
        }

        /// <summary>
        /// Loaded sequences replace the sequence list; the waveforms stay as they are.
        /// </summary>
        private void loadSequencesFromConfigFileClicked(object sender, EventArgs e)
        {
            string configFilename = "";
            openFileDialog1.Filter = "Comma-Separated files (*.csv)|*.csv";
            openFileDialog1.FileName = "";
            openFileDialog1.InitialDirectory = Application.StartupPath;
            openFileDialog1.Title = "Select sequence config file";
            openFileDialog1.ShowDialog();
            configFilename = openFileDialog1.FileName;
            if (configFilename.Equals(""))
                return;
            LoadSequencesFromFile(configFilename);
            updateSequenceListUI();
        }

        /// <summary>
        /// Rebuilds the list from waveforms, so a name loaded twice appears twice.
        /// </summary>
        public void updateWaveformListUI()
        {
            waveformListBox.Items.Clear();
            foreach (WaveformEntry waveform in waveforms)
            {
                waveformListBox.Items.Add(waveform.getArbName());
            }
        }

        public void updateSequenceListUI()
        {
            sequenceListBox.Items.Clear();
            foreach (SequenceEntry sequence in sequences)
            {
                sequenceListBox.Items.Add(sequence.getName());
            }
        }


        /// <summary>
        /// Records one named multi-channel arb: its folder, per-channel file names, and per-channel
        /// RMS, scale and rate as read back from the driver. Only the name is read back in this
        /// class.
        /// </summary>
        private class WaveformEntry
        {
            String arbName;

            String filePath;
            ArrayList fileName;
            ArrayList rmsValue;
            ArrayList scaleFactor;
            ArrayList sampleRate;

            public WaveformEntry(String ArbName, String path, ArrayList name, ArrayList rmsValue, ArrayList scaleFactor, ArrayList sampleRate)
            {
                arbName = ArbName;
                filePath = path;
                fileName = name;
                this.rmsValue = rmsValue;
                this.scaleFactor = scaleFactor;
                this.sampleRate = sampleRate;
            }

            public String getArbName() { return arbName; }
        }

        /// <summary>
        /// Records one named sequence with its steps and channel 1-to-n RMS, scale and rate. Only
        /// the name is read back in this class.
        /// </summary>
        private class SequenceEntry
        {
            String name;
            ArrayList sequenceSteps;
            ArrayList rmsValue;
            ArrayList scaleFactor;
            ArrayList sampleRate;

            public SequenceEntry(string name, ArrayList sequenceSteps, ArrayList rmsValue, ArrayList scaleFactor, ArrayList sampleRate)
            {
                this.name = name;
                this.sequenceSteps = sequenceSteps;
                this.rmsValue = rmsValue;
                this.scaleFactor = scaleFactor;
                this.sampleRate = sampleRate;
            }

            public String getName() { return name; }
        }

        /// <summary>
        /// Pairs a waveform name with its repeat count for createSequence.
        /// </summary>
        private class SequenceStep
        {
            String arbName;
            int numReps;
            public String getArbName() { return arbName; }
            public int getNumReps() { return numReps; }
            public SequenceStep(string name, int reps)
            {
                this.arbName = name;
                this.numReps = reps;
            }
        }

        /// <summary>
        /// For each open channel, removes any arb with this name, uploads that channel's file and
        /// reads back its rate, RMS and scale, then records the set. fileName needs at least
        /// numChannels entries. loadVsgWaveform shows errors without throwing, so a failed upload
        /// still goes on to ArbInformation for that name.
        /// </summary>
        public void LoadWaveforms(IAgM938xEx[] vsg, String name, String path, ArrayList fileName)
        {
            ArrayList rmsValues = new ArrayList();
            ArrayList scaleValues = new ArrayList();
            ArrayList sampleValues = new ArrayList();
            double rmsValue = 0.0;
            double scaleFactor = 0.0;
            double sampleRate = 0.0;
            AgM938xMarkerEnum arbAlcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
            AgM938xMarkerEnum arbRfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;

            for (int count = 0; count < numChannels; count++)
            {
                vsg[count].Modulation.IQ.RemoveArb(name);
                loadVsgWaveform(ref vsg[count], path, (string)fileName[count], name);
                vsg[count].Modulation.IQ.ArbInformation(name, ref sampleRate, ref rmsValue, ref scaleFactor, ref arbAlcMarker, ref arbRfMarker);
                rmsValues.Add(rmsValue);
                scaleValues.Add(scaleFactor);
                sampleValues.Add(sampleRate);
            }
            waveforms.Add(new WaveformEntry(name, path, fileName, rmsValues, scaleValues, sampleValues));
        }

        /// <summary>
        /// For each channel, stops playback, removes any sequence of this name and builds a new one
        /// from the first one or two steps; any further steps are ignored.
        /// </summary>
        public void LoadSequences(IAgM938xEx[] vsg, String name, ArrayList sequenceSteps)
        {

            ArrayList rmsValues = new ArrayList();
            ArrayList scaleValues = new ArrayList();
            ArrayList sampleValues = new ArrayList();
            double rmsValue = 0.0;
            double scaleFactor = 0.0;
            double sampleRate = 0.0;
            AgM938xMarkerEnum arbAlcMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
            AgM938xMarkerEnum arbRfMarker = AgM938xMarkerEnum.AgM938xMarkerNone;
            for (int count = 0; count < numChannels; count++)
            {
                vsg[count].Modulation.Stop();
                vsg[count].Modulation.Sequence.Remove(name);
                if (sequenceSteps.Count == 1)
                    createSequence(ref vsg[count], name, ((SequenceStep)sequenceSteps[0]).getArbName(), ((SequenceStep)sequenceSteps[0]).getNumReps());
                else
                    createSequence(ref vsg[count], name, ((SequenceStep)sequenceSteps[0]).getArbName(), ((SequenceStep)sequenceSteps[0]).getNumReps(), ((SequenceStep)sequenceSteps[1]).getArbName(), ((SequenceStep)sequenceSteps[1]).getNumReps());
                // The rate, RMS and scale stored for the sequence come from its first step's
                // waveform on each channel.
                vsg[count].Modulation.IQ.ArbInformation(((SequenceStep)sequenceSteps[0]).getArbName(), ref sampleRate, ref rmsValue, ref scaleFactor, ref arbAlcMarker, ref arbRfMarker);
                rmsValues.Add(rmsValue);
                scaleValues.Add(scaleFactor);
                sampleValues.Add(sampleRate);
            }
            sequences.Add(new SequenceEntry(name, sequenceSteps, rmsValues, scaleValues, sampleValues));
        }

        /// <summary>
        /// Clears every loaded waveform and sequence from the generators and lists, then loads one
        /// waveform per CSV line. Each line holds a name, a folder, then one file name per channel,
        /// for example "Tone,Waves\,a.wfm,b.wfm" for two channels. The folder goes through
        /// Path.GetFullPath, so a relative folder resolves against the current directory, and it
        /// must end with a backslash.
        /// </summary>
        public void LoadWaveformsFromFile(string filename)
        {

            resetAllWaveformsAndSequences();

            // If the file cannot be opened, the exception leaves this method uncaught.
            FileStream inputFile = new FileStream(filename, FileMode.Open);
            TextReader myReader = new StreamReader(inputFile);

            // Peek returns -1 at the end of the file. A line that fails is shown and skipped, and
            // reading continues.
            while (myReader.Peek() > 0)
            {
                try
                {

                    String line = myReader.ReadLine();
                    String[] fileInfoToken = line.Split(',');
                    ArrayList fileNames = new ArrayList();
                    for (int i = 0; i < numChannels; i++)
                    {
                        fileNames.Add(fileInfoToken[2 + i]);
                    }
                    LoadWaveforms(M9381, fileInfoToken[0], Path.GetFullPath(fileInfoToken[1]), fileNames);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            myReader.Close();
            inputFile.Close();
        }

        /// <summary>
        /// Stops every channel and removes each known sequence, then each known arb, by name from
        /// every channel. It then clears the lists, so seqRMSValues and seqScaleValues restart
        /// together with the sequence list. Arbs not in the waveforms list, such as the zero arbs,
        /// stay on the generators.
        /// </summary>
        public void resetAllWaveformsAndSequences()
        {
            for (int count = 0; count < numChannels; count++)
            {
                M9381[count].Modulation.Stop();
                foreach (SequenceEntry s in sequences)
                {
                    M9381[count].Modulation.Sequence.Remove(s.getName());
                }
            }
            for (int count = 0; count < numChannels; count++)
            {
                foreach (WaveformEntry w in waveforms)
                {
                    M9381[count].Modulation.IQ.RemoveArb(w.getArbName());
                }
            }
            waveforms.Clear();
            sequences.Clear();
            seqRMSValues.Clear();
            seqScaleValues.Clear();
        }

        /// <summary>
        /// Reads sequence lines as: name, waveform 1, repeat count 1, then an optional waveform 2
        /// and repeat count 2. Only the lists are cleared here; earlier sequences stay on the
        /// hardware until removed by name or by a reset.
        /// </summary>
        public void LoadSequencesFromFile(string filename)
        {
            // The three lists are cleared together, so positions in seqRMSValues match the
            // sequence list again.
            sequences.Clear();
            seqRMSValues.Clear();
            seqScaleValues.Clear();
            FileStream inputFile = new FileStream(filename, FileMode.Open);
            TextReader myReader = new StreamReader(inputFile);

            while (myReader.Peek() > 0)
            {
                try
                {

                    String line = myReader.ReadLine();
                    String[] fileInfoToken = line.Split(',');

                    string seqName = fileInfoToken[0];
                    ArrayList sequenceSteps = new ArrayList();

                    // The second and third fields give the first step; a non-numeric count throws,
                    // and that line is skipped.
                    sequenceSteps.Add(new SequenceStep(fileInfoToken[1], Convert.ToInt32(fileInfoToken[2])));
                    // A fourth field that is present and non-empty adds a second step, which then
                    // needs a fifth field for its count.
                    if ((fileInfoToken.Length > 3) && (!fileInfoToken[3].Equals("")))
                    {
                        sequenceSteps.Add(new SequenceStep(fileInfoToken[3], Convert.ToInt32(fileInfoToken[4])));
                    }
                    LoadSequences(M9381, seqName, sequenceSteps);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            myReader.Close();
            inputFile.Close();
        }
    }
}
