/*
 * Drives the tool's main window end to end through the harness's Run, which passes each test the
 * form and awaits its callback. The tests check menus, tab captions, status text and the rows of
 * the log, file list and error controls. Most tests load a named test case with Amalgamate and
 * then compare log rows, error counts, saved CSV files and the merged XML. Input files go through
 * the shared ApplicationController.Instance, so the state of the buttons and lists at each step
 * follows from the calls made before it in the same test.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Lorvivo.AmalgamationTool;
using Lorvivo.AmalgamationTool.Controls;
using Xunit;
using static Lorvivo.Tests.AppHarness;

namespace Lorvivo.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void Startup_OpensMainWindowWithConfigurationLoaded()
        {
            // Run returns the form, so the disposed check below can only pass once the window has
            // closed.
            var form = Run(f =>
            {
                Assert.Equal(new[] { "&File", "&Debug" }, f.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                // The Debug menu must hold eight entries; other tests start test cases from it by
                // name through DebugItem.
                Assert.Equal(8, ((ToolStripMenuItem)Item(f, "_debugMenuItem")).DropDownItems.Count);
                // The Errors tab caption carries the error count, which is zero before any
                // amalgamation.
                Assert.Equal(new[] { "Log", "Errors (0)" }, Control<TabControl>(f, "_tabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal("Ready", f.Controls.OfType<StatusStrip>().Single().Items[0].Text);
                // Startup must log exactly these three rows and no others.
                Assert.Equal(new[] { "Application Startup", "Loaded 2 identity strategies", "Loaded 2 equality strategies" }, Rows(f, "_logControl"));
                return Task.CompletedTask;
            });
            // The harness leaves through File > Exit.
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void AddAndClearFiles_AmalgamateEnabledOnlyForTwoOrMoreFiles()
        {
            Run(f =>
            {
                var amalgamate = Item(f, "_amalgamateButton");
                var file1 = Path.Combine(TestCaseFiles, "Original TestCaseFiles", "Case1", "file1.xml");
                // A single input file is not enough to amalgamate, so the button stays disabled
                // until a second file is added.
                ApplicationController.Instance.AddInputFiles(new[] { file1 });
                Assert.False(amalgamate.Enabled);
                ApplicationController.Instance.AddInputFiles(new[] { Path.Combine(TestCaseFiles, "Original TestCaseFiles", "Case1", "file2.xml") });
                Assert.True(amalgamate.Enabled);
                Assert.True(Item(f, "_amalgamateMenuItem").Enabled);
                Assert.Equal(2, Rows(f, "_fileListControl").Length);

                // Clearing empties the list and drops the count below two, which disables
                // Amalgamate again.
                Item(f, "_clearFilesButton").PerformClick();
                Assert.Empty(Rows(f, "_fileListControl"));
                Assert.False(amalgamate.Enabled);
                return Task.CompletedTask;
            });
        }

        [Fact]
        public void Amalgamate_OriginalCase_WritesTheUnionOfTheRecords()
        {
            Run(async f =>
            {
                var output = await Amalgamate(f, "Original Test Case 1");
                var log = Rows(f, "_logControl");
                // file2.xml must be named first in both the merge row and the summary row.
                Assert.StartsWith("Merging file2.xml (", log[0]);
                Assert.StartsWith("Amalgamated file2.xml and file1.xml", log[1]);
                Assert.Equal("Complete: 0 errors; 0 warnings", log.Last());
                var merged = XDocument.Load(output).Root;
                // HUSIDs are sorted before the comparison, so the order of Student elements in the
                // output does not matter; three distinct values from two inputs show the records
                // were unioned.
                var husids = merged.Elements("Student").Select(s => (string)s.Element("HUSID")).OrderBy(h => h);
                Assert.Equal(new[] { "1000000000001", "1000000000002", "1000000000003" }, husids);
                // Two Module elements are expected in the merged root.
                Assert.Equal(2, merged.Elements("Module").Count());
            });
        }

        [Fact]
        public void Amalgamate_MultipleEqualityErrors_ListsThemAndSavesThemAsCsv()
        {
            Run(async f =>
            {
                await Amalgamate(f, "Multiple Equality Errors");
                Assert.Equal("Complete: 5 errors; 0 warnings", Rows(f, "_logControl").Last());
                Assert.Equal("Errors (5)", Errors(f).Text);

                var csv = Path.Combine(Root, "errors.csv");
                // Errors(f) is both the tab whose caption is checked and the source of the CSV
                // written here.
                Errors(f).Save(File.Create(csv));
                var lines = File.ReadAllLines(csv);
                Assert.Equal("Filename,Message,LineNumber,LinePosition,InstancePath", lines[0]);
                // Eleven lines are the header plus ten data rows for five reported errors.
                Assert.Equal(11, lines.Length);
                // Every field is quoted, and lines[2] is the second data row.
                Assert.Equal("\"MultipleEqualityErrors.1.xml\",\"EqualityError (Error) - 'Student'; Elements have different members. At:\",\"5\",\"4\",\"Institution/Student[HUSID=3000000000001]\",\"HUSID=3000000000001\"", lines[2]);

                // Changing the input files empties the Errors tab.
                Item(f, "_clearFilesMenuItem").PerformClick();
                // The clear resets both the caption count and the rows, not only the file list.
                Assert.Equal("Errors (0)", Errors(f).Text);
                Assert.Empty(Rows(f, "_errorTabPage"));
            });
        }

        [Fact]
        public void Amalgamate_SurnamesDifferingOnlyInCase_MergeWithoutError()
        {
            Run(async f =>
            {
                var output = await Amalgamate(f, "Case Insensitive Student Surname");
                Assert.Equal("Complete: 0 errors; 0 warnings", Rows(f, "_logControl").Last());
                // Only one SURNAME element may remain in the merged Student, so surnames differing
                // only in case must count as equal and not produce a second element or an error.
                Assert.Single(XDocument.Load(output).Root.Element("Student").Elements("SURNAME"));
            });
        }

        [Fact]
        public void Amalgamate_EmptyFiles_GiveAFatalXmlErrorThatSavesAsCsv()
        {
            Run(async f =>
            {
                await Amalgamate(f, "Empty Files");
                // The fatal error is expected as the second log row, index 1.
                Assert.StartsWith("Fatal Error: There was an error reading", Rows(f, "_logControl")[1]);
                Assert.Equal("Errors (1)", Errors(f).Text);

                var csv = Path.Combine(Root, "empty.csv");
                Errors(f).Save(File.Create(csv));
                // An error with no position gives zeros for the line number and line position and
                // an empty instance path.
                Assert.Equal("\"Empty.2.xml\",\"XmlError (Fatal) - Root element is missing. At:\",\"0\",\"0\",\"\"", File.ReadAllLines(csv)[1]);
            });
        }

        [Fact]
        public void Amalgamate_FiveFiles_MergesLargestFirstThenSmallestAndDeletesTemporaryFiles()
        {
            Run(async f =>
            {
                var output = await Amalgamate(f, "Multiple Files (Reduction)");
                var log = Rows(f, "_logControl");
                var merges = log.Where(l => l.StartsWith("Merging ")).ToArray();
                Assert.Equal(4, merges.Length);
                // Reduction.1.5.xml opens the first merge, and each merge names files 1 to 4 in
                // turn as its second file; for example, i = 0 expects "and Reduction.1.1.xml ("
                // and i = 3 expects "and Reduction.1.4.xml (".
                Assert.StartsWith("Merging Reduction.1.5.xml (", merges[0]);
                for (int i = 0; i < 4; i++)
                {
                    Assert.Contains(string.Format("and Reduction.1.{0}.xml (", i + 1), merges[i]);
                }
                // The prefix "Deleting temporary file: " is 25 characters long, so Substring(25)
                // leaves just the path.
                var temporary = log.Where(l => l.StartsWith("Deleting temporary file: ")).Select(l => l.Substring(25)).ToArray();
                // Four merges of five files produce three temporary files, while the fourth merge
                // writes the output.
                Assert.Equal(3, temporary.Length);
                // Every temporary path listed in the log must be gone from disk.
                Assert.DoesNotContain(temporary, File.Exists);
                Assert.Equal(5, XDocument.Load(output).Root.Elements("Student").Count());
            });
        }

        [Fact]
        public void Amalgamate_MissingFiles_StopWithAFatalError()
        {
            Run(async f =>
            {
                await Amalgamate(f, "Missing Files");
                // The log must hold exactly these two rows, so nothing more may run after the
                // missing file is found.
                Assert.Equal(new[] {
                    "Fatal Error: The file '" + Path.Combine(TestCaseFiles, "C13051", "_000.xml") + "' does not exist",
                    "The amalgamation process cannot continue." }, Rows(f, "_logControl"));
            });
        }

        [Fact]
        public void Amalgamate_ModulesWithoutModid_ListIdentityErrorsAndStop()
        {
            Run(async f =>
            {
                await Amalgamate(f, "Missing Module MODID");
                // A fatal identity error is still expected to list its individual errors on the
                // Errors tab.
                Assert.Equal("Fatal Error: One or more errors occured while comparing element identities", Rows(f, "_logControl")[1]);
                Assert.Equal("Errors (2)", Errors(f).Text);
            });
        }

        [Fact]
        public void Amalgamate_InputBreakingTheSchema_GivesASchemaValidationError()
        {
            Run(async f =>
            {
                var valid = Path.Combine(TestCaseFiles, "Original TestCaseFiles", "Case1", "file1.xml");
                var invalid = Path.Combine(Root, "invalid.xml");
                // Replacing a digit with a letter keeps the XML well formed but breaks the schema,
                // so the failure comes from validation and not from parsing.
                File.WriteAllText(invalid, File.ReadAllText(valid).Replace("<RECID>13051</RECID>", "<RECID>1305X</RECID>"));
                ApplicationController.Instance.AddInputFiles(new[] { valid, invalid });
                // The controller is called directly because this input is built on disk and is not
                // a named test case.
                await ApplicationController.Instance.AmalgamateFilesAsync(Path.Combine(Root, "invalid.out.xml"));
                Assert.Contains("Fatal Error: Input file is not valid according to schema", Rows(f, "_logControl"));
                // The Errors tab must hold a single row naming only the invalid file.
                Assert.Equal("invalid.xml", Rows(f, "_errorTabPage").Single());
            });
        }

        [Fact]
        public void ListControls_CreatedAndDisposedInTheDesigner_DoNotThrow()
        {
            var runtime = LicenseManager.CurrentContext;
            // The design-time license context makes the controls behave as they would in the
            // designer; the finally restores the runtime context so other tests are not affected.
            LicenseManager.CurrentContext = new DesigntimeLicenseContext();
            try
            {
                // The controls are created and disposed on the UI thread because Windows Forms
                // controls belong to the thread that makes them.
                OnUiThread(() =>
                {
                    new FileListControl().Dispose();
                    new LogControl().Dispose();
                });
            }
            finally
            {
                LicenseManager.CurrentContext = runtime;
            }
        }

        [Fact]
        public void FailingAction_ShowsTheErrorDialogWithTheInnerException()
        {
            Run(f =>
            {
                // The timer handler fills these values, and the assertions read them after the
                // click returns.
                string type = null, details = null, clipboard = null;
                // A Windows Forms timer ticks on the UI thread, so it keeps firing while the error
                // dialog runs its modal loop.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<AmalgamationTool.Dialogs.ErrorDialog>().SingleOrDefault();
                    // The timer polls until the dialog opens, then stops so the dialog is read and
                    // closed only once.
                    if (dialog == null) return;
                    timer.Stop();
                    type = Control<TextBox>(dialog, "_errorTypetextBox").Text;
                    details = Control<TextBox>(dialog, "_actionTextBox").Text;
                    Control<Button>(dialog, "copyToClipboardButton").PerformClick();
                    clipboard = Clipboard.GetText();
                    // Closing the dialog lets PerformClick below return.
                    dialog.Close();
                };
                timer.Start();

                // Started from another folder than code/AARDAmalgKit/bin/Release.
                Environment.CurrentDirectory = Root;
                DebugItem(f, "Original Test Case 1").PerformClick();
                // The directory is restored before the assertions so that a failing assertion
                // cannot leave the wrong directory for later tests.
                Environment.CurrentDirectory = ReleaseFolder;

                Assert.Equal("Exception", type);
                Assert.Contains("An error occured while executing the DebugLoadOriginalTestCaseFiles1Action action", details);
                // The details must show the inner exception's type and message, not only the
                // wrapping action error.
                Assert.Contains("Exception (System.Exception: Unexpected runtime directory)", details);
                Assert.Contains("Unexpected runtime directory", clipboard);
                return Task.CompletedTask;
            });
        }
    }
}
