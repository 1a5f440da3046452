/*
 * Keeps the session's input files as unique full paths and merges them into one target file by
 * running Amalgamator on two files at a time. The largest file is merged with the smallest, then
 * each result with the next smallest, through temporary files, and only the last merge writes the
 * target. Each merge runs on a worker thread via Task.Run, one after another, and the schema set
 * in SchemaSet applies to every step.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Schema;
using Lorvivo.AmalgamationTool.Exceptions;
using Lorvivo.AmalgamationTool.Framework.Services;
using Lorvivo.AmalgamationTool.Telemetry;

namespace Lorvivo.AmalgamationTool.Session
{
    public class SessionManager : ISessionManager
    {
        private readonly ObservableCollection<string> _filenames;
        private XmlSchemaSet _schemaSet;
        private readonly IUserNotify _userNotify = ServiceLocator.Instance.GetService<IUserNotify>();
        private string _mergedFilename;

        /// <summary>
        /// Subscribers are attached directly to the collection, so Add and Clear in this class
        /// raise the event with the collection's own change arguments.
        /// </summary>
        public event NotifyCollectionChangedEventHandler InputFilesChanged
        {
            add
            {
                _filenames.CollectionChanged += value;
            }
            remove
            {
                _filenames.CollectionChanged -= value;
            }
        }

        public SessionManager()
        {
            _filenames = new ObservableCollection<string>();
        }

        /// <summary>
        /// Each read wraps the live collection, so a held wrapper reflects later adds and clears
        /// but cannot make them.
        /// </summary>
        public ReadOnlyCollection<string> Filenames => new ReadOnlyCollection<string>(_filenames);

        public string MergedFilename => _mergedFilename;

        public XmlSchemaSet SchemaSet
        {
            get
            {
                return _schemaSet;
            }
            set
            {
                _schemaSet = value;
            }
        }

        public void ClearInputFiles()
        {
            _filenames.Clear();
        }

        public void AddInputFiles(IEnumerable<string> filenames)
        {
            foreach (var filename in filenames)
            {
                // Paths are made absolute against the current directory before the duplicate
                // check, so "a.xml" and ".\a.xml" count as one file. The check is a plain string
                // comparison, so a path that differs only in letter case counts as a new file.
                var fullPath = Path.GetFullPath(filename);
                
                if (!_filenames.Contains(fullPath))
                {
                    _filenames.Add(fullPath);
                }
                else
                {
                    NotifyUser($"Ignoring file '{filename}', it is already in the list");
                }
            }
        }

        /// <summary>
        /// Every input must exist before any merge starts. With fewer than two inputs no merge runs
        /// and the target file is not written.
        /// </summary>
        public async Task AmalgamateFiles(string targetFileName, ITelemetryLogger telemetry)
        {
            _mergedFilename = targetFileName;

            List<FileInfo> fileInfoList = new List<FileInfo>(
                _filenames.Select((f) => 
                { 
                    return new FileInfo(f); 
                }));

            foreach (var fileInfo in fileInfoList)
            {
                if (!fileInfo.Exists)
                {
                    throw new FatalAmalgamationException($"The file '{fileInfo.FullName}' does not exist");
                }
            }

            // Files are sorted ascending by size in bytes to set up the stack order described
            // below. Four files give three merges, two temporary files and a final write to the
            // target.
            fileInfoList.Sort((a, b) =>
            {
                return a.Length.CompareTo(b.Length);
            });

            if (fileInfoList.Count > 1)
            {
                List<string> temporaryFiles = new List<string>();

                // The stack built from the ascending list pops the largest first. Rebuilding the
                // stack from the rest reverses it, so the smallest pops next.
                Stack<FileInfo> fileInfoStack = new Stack<FileInfo>(fileInfoList);
                FileInfo fileInfoA = fileInfoStack.Pop();
                fileInfoStack = new Stack<FileInfo>(fileInfoStack);

                while (fileInfoStack.Count > 0)
                {
                    FileInfo fileInfoB = fileInfoStack.Pop();
                    string outputFile;
                    if (fileInfoStack.Count > 0)
                    {
                        // GetTempFileName creates an empty file, and its path is recorded at once
                        // so it can be deleted on failure; the writer replaces its contents.
                        outputFile = Path.GetTempFileName();
                        temporaryFiles.Add(outputFile);
                    }
                    else
                    {
                        outputFile = targetFileName;
                    }

                    NotifyUser($"Merging {fileInfoA.Name} ({fileInfoA.Length}) and {fileInfoB.Name} ({fileInfoB.Length}) to {outputFile}");
                    Amalgamator amalgamator = new Amalgamator();
                    try
                    {
                        // The copy gives the lambda this pass's file, because fileInfoA is
                        // reassigned once the merge finishes.
                        FileInfo currentFileInfoA = fileInfoA;
                        var start = System.DateTime.UtcNow;
                        await Task.Run(() =>
                        {
                            amalgamator.AmalgamateFiles(currentFileInfoA.FullName, fileInfoB.FullName, outputFile, SchemaSet);
                        });
                        NotifyUser($"Amalgamated {currentFileInfoA.Name} and {fileInfoB.Name} in {System.DateTime.UtcNow - start}");
                    }
                    catch(System.Exception)
                    {
                        // Deletes the temporary files made so far, including the one this step was
                        // writing; a target file written by a failing last step is not deleted.
                        temporaryFiles.ForEach(File.Delete);
                        throw;
                    }

                    // The merged output becomes side A of the next merge, so A accumulates every
                    // file merged so far while B is the next smallest input.
                    fileInfoA = new FileInfo(outputFile);
                }

                // Temp files are deleted here once every merge succeeds; a failure deletes them
                // before it is rethrown.
                foreach (var item in temporaryFiles)
                {
                    NotifyUser($"Deleting temporary file: {item}");
                    File.Delete(item);
                }
            }
        }

        private void NotifyUser(string message)
        {
            _userNotify?.NotifyUser(message, TraceEventType.Information, null);
        }
    }
}
