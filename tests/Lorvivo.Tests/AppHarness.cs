/*
 * Runs the real program inside tests on one dedicated STA thread. The static constructor builds a
 * temporary folder tree, copies the schema and the repository's test case files into it, and
 * starts a thread that runs queued actions one after another. OnUiThread queues an action there
 * and blocks until it has run, rethrowing any exception on the caller. Run starts the program on
 * that thread, runs the scenario on the first Idle against the open MainForm, then clicks Exit.
 * The remaining helpers find menu items, controls and list rows by name so tests can drive and
 * read the window.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvivo.AmalgamationTool;
using Lorvivo.AmalgamationTool.Controls;

// The program's services live in one process-wide ServiceLocator, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Lorvivo.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, from a copy of the folder layout that the Debug
    /// actions expect, runs a scenario once the main window is idle, then exits from the File menu.
    /// </summary>
    internal static class AppHarness
    {
        /// <summary>
        /// A new Guid per test process keeps runs from sharing files; nothing here deletes the
        /// folder.
        /// </summary>
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "lorvivo-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Run makes this the current directory, so relative paths the program resolves start from
        /// here.
        /// </summary>
        public static readonly string ReleaseFolder = Path.Combine(Root, "code", "AARDAmalgKit", "bin", "Release");
        public static readonly string TestCaseFiles = Path.Combine(Root, "test", "TestCaseFiles");

        static AppHarness()
        {
            Directory.CreateDirectory(ReleaseFolder);
            // The schema must sit beside the test binaries; File.Copy throws if it is absent.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "C13051.xsd"), Path.Combine(ReleaseFolder, "C13051.xsd"));
            var source = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder to the first ancestor that holds
            // test/TestCaseFiles; if none does, Parent becomes null and the loop throws.
            while (!Directory.Exists(Path.Combine(source.FullName, "test", "TestCaseFiles")))
            {
                source = source.Parent;
            }
            source = new DirectoryInfo(Path.Combine(source.FullName, "test", "TestCaseFiles"));
            foreach (var file in source.GetFiles("*", SearchOption.AllDirectories))
            {
                // Strips the source folder and its separator to get a relative path, e.g. source
                // .../TestCaseFiles and file .../TestCaseFiles/Case1/a.xml give Case1/a.xml,
                // rebuilt under the copy.
                var target = Path.Combine(TestCaseFiles, file.FullName.Substring(source.FullName.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                file.CopyTo(target);
            }

            // GetConsumingEnumerable blocks between items and never ends, since nothing completes
            // the collection; being a background thread, it does not keep the test process alive.
            var uiThread = new Thread(() =>
            {
                foreach (var work in UiThreadWork.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            // WinForms needs a single-threaded apartment, and it must be set before Start.
            uiThread.SetApartmentState(ApartmentState.STA);
            uiThread.Start();
        }

        /// <summary>
        /// Every start runs on this one thread: Mono's WinForms keeps its synchronisation context
        /// for the first UI thread, so a merge awaited on a later thread never resumes.
        /// </summary>
        private static readonly BlockingCollection<Action> UiThreadWork = new BlockingCollection<Action>();

        /// <summary>
        /// Must not be called from the UI thread itself: the queued work would wait behind the
        /// current item and done.Wait would never return.
        /// </summary>
        public static void OnUiThread(Action action)
        {
            ExceptionDispatchInfo failure = null;
            var done = new ManualResetEventSlim();
            UiThreadWork.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // Capture keeps the original stack trace for the rethrow on the waiting
                    // thread.
                    failure = ExceptionDispatchInfo.Capture(ex);
                }
                // Set after the catch, so the waiter is released whether or not the action threw.
                done.Set();
            });
            done.Wait();
            failure?.Throw();
        }

        public static MainForm Run(Func<MainForm, Task> scenario)
        {
            MainForm form = null;
            ExceptionDispatchInfo failure = null;
            OnUiThread(() =>
            {
                // Set before Startup so the program resolves relative paths from the copied
                // Release folder.
                Environment.CurrentDirectory = ReleaseFolder;
                EventHandler idle = null;
                idle = async (sender, e) =>
                {
                    // The handler removes itself first, so the scenario runs on the first Idle
                    // only; being async, it lets the message loop keep pumping while the scenario
                    // awaits.
                    Application.Idle -= idle;
                    // Single throws unless exactly one MainForm is open.
                    form = Application.OpenForms.OfType<MainForm>().Single();
                    try
                    {
                        await scenario(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ExceptionDispatchInfo.Capture(ex);
                    }
                    // Exit is clicked whether the scenario passed or failed; a scenario failure is
                    // rethrown once OnUiThread has returned.
                    Item(form, "_exitMenuItem").PerformClick();
                };
                Application.Idle += idle;
                ApplicationController.Instance.Startup();
            });
            failure?.Throw();
            return form;
        }

        /// <summary>Loads the files of a Debug menu item, then merges them as Amalgamate... does.</summary>
        public static async Task<string> Amalgamate(MainForm form, string debugItem)
        {
            // The Debug item loads its files into the session; a new output name under Root keeps
            // merges from overwriting each other.
            DebugItem(form, debugItem).PerformClick();
            var output = Path.Combine(Root, Guid.NewGuid().ToString("N") + ".xml");
            await ApplicationController.Instance.AmalgamateFilesAsync(output);
            return output;
        }

        public static ToolStripItem Item(Form form, string name)
        {
            // Only ToolStrips that are direct children of the form are searched (MenuStrip and
            // StatusStrip derive from ToolStrip), and All descends into drop-downs; Single throws
            // unless exactly one item has the name.
            return form.Controls.OfType<ToolStrip>().SelectMany(s => All(s.Items)).Single(i => i.Name == name);
        }

        private static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                // Recursion goes as deep as the menus nest, yielding each parent before its
                // children.
                if (item is ToolStripDropDownItem dropDown)
                {
                    foreach (var child in All(dropDown.DropDownItems))
                    {
                        yield return child;
                    }
                }
            }
        }

        public static ToolStripItem DebugItem(Form form, string text)
        {
            // Matches only direct children of the Debug menu, by their Text rather than their
            // Name.
            return ((ToolStripMenuItem)Item(form, "_debugMenuItem")).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        public static T Control<T>(Control parent, string name) where T : Control
        {
            // Find with true searches every descendant, not just direct children.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The first column of the list view inside the named control.</summary>
        public static string[] Rows(Control parent, string name)
        {
            // Expects exactly one "_listView" inside the named control; an item's Text is its
            // first column.
            return Control<Control>(parent, name).Controls.Find("_listView", true).Cast<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        public static ErrorTabPage Errors(MainForm form)
        {
            return Control<ErrorTabPage>(form, "_errorTabPage");
        }
    }
}
