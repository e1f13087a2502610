/*
 * Checks the CSV data log by writing it through the main window's own logging calls, two tests per
 * DUT, and comparing the lines read back from the file. The header and summary-formula rows come
 * once, at the top, and each DUT adds one row below them. The second test checks that the
 * spreadsheet column letters in the formulas carry on past Z.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace MIMOTestPlan.Tests
{
    /// <summary>The CSV data log, written through its public calls as a caller does.</summary>
    public class DataLogTests
    {
        /// <summary>
        /// Writes one DUT row for each entry of dutValues. Each row holds an EVM Test with the
        /// given item names and an ACLR Test with one fixed item. It returns the file's lines after
        /// closeDataLog.
        /// </summary>
        static string[] WriteLog(string[] names, params double[][] dutValues)
        {
            using (var files = new WaveformFiles())
            using (var form = new MIMODemoProgram())
            {
                form.openDataLog(files.Folder, "log.csv");
                form.loggingData = true;
                // The expected summary formulas cover rows 9 to 19. Data starts on row 9, below
                // the three header rows and five summary rows, and 9 + 10 = 19.
                form.createHeader(10);
                foreach (double[] values in dutValues)
                {
                    form.tstName = "EVM Test";
                    form.freqString = "5200";
                    form.logDataItems(names, names.Select(n => "dB").ToArray(), names.Select(n => "0.0").ToArray(), values);
                    // The second argument lands in the test's Time column: 12 here and 3 for ACLR
                    // in the expected DUT rows.
                    form.addResultsFooter("EVM Test", 12);
                    form.nextTest();
                    form.tstName = "ACLR Test";
                    form.logDataItems(new[] { "ACLR" }, new[] { "dBc" }, new[] { "0" }, new[] { -50.0 });
                    form.addResultsFooter("ACLR Test", 3);
                    form.endDutLog();
                }
                form.closeDataLog();
                return File.ReadAllLines(files.Folder + "log.csv");
            }
        }

        [Fact]
        public void LogHasHeaderRowsSummaryFormulasAndOneRowPerDut()
        {
            // There are two DUTs but only one set of header rows. Each test takes its items plus a
            // Time column and is followed by an empty column. So EVM, Power and Time fill B to D,
            // E stays empty, and ACLR with its Time fill F and G.
            string[] lines = WriteLog(new[] { "EVM", "Power" }, new[] { -40.0, -2.0 }, new[] { -41.0, -3.0 });

            Assert.Equal(new[]
            {
                "Test,EVM Test,EVM Test,EVM Test,,ACLR Test,ACLR Test,,",
                "Freq (MHz),5200,5200,,,5200,,,",
                "Step,EVM,Power,Time,,ACLR,Time,,",
                "MAX,=MAX(B9:B19),=MAX(C9:C19),=MAX(D9:D19),,=MAX(F9:F19),=MAX(G9:G19),",
                "MIN,=MIN(B9:B19),=MIN(C9:C19),=MIN(D9:D19),,=MIN(F9:F19),=MIN(G9:G19),",
                "AVERAGE,=AVERAGE(B9:B19),=AVERAGE(C9:C19),=AVERAGE(D9:D19),,=AVERAGE(F9:F19),=AVERAGE(G9:G19),",
                "STDEV,=STDEV(B9:B19),=STDEV(C9:C19),=STDEV(D9:D19),,=STDEV(F9:F19),=STDEV(G9:G19),",
                "RANGE,=B4-B5,=C4-C5,=D4-D5,,=F4-F5,=G4-G5,",
                ",-40.0,-2.0,12,,-50,3,,",
                ",-41.0,-3.0,12,,-50,3,,",
            }, lines);
        }

        [Fact]
        public void ColumnLettersGoOnPastZ()
        {
            // With column A counted as 0, the 30 items fill B through AE and the EVM test's Time
            // column is AF. After the empty AG, ACLR sits in AH and its Time column in AI.
            string[] names = Enumerable.Range(1, 30).Select(i => "Item" + i).ToArray();
            string[] lines = WriteLog(names, new double[30]);

            string[] max = lines[3].Split(',');
            Assert.Equal("=MAX(Z9:Z19)", max[25]);
            Assert.Equal("=MAX(AA9:AA19)", max[26]);
            Assert.Equal("=MAX(AF9:AF19)", max[31]);
            Assert.Equal("=AI4-AI5", lines[7].Split(',')[34]);
        }
    }
}
