/*
 * Keeps a local cache of XML schemas in step with a list of source URIs and loads the cached
 * result into an XmlSchemaSet. CheckForUpdates is the entry point: it reloads saved per-URI state
 * from state.xml and refreshes each schema over HTTP(S) or from the file system. It then loads the
 * first URI's cached copy into a fresh set, saves the state back and compiles the set. Name and
 * UpdateUris must be set before CheckForUpdates, and SchemaSet is null until it has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Lorvivo.AmalgamationTool.Exceptions;
using Lorvivo.AmalgamationTool.Framework.Services;
using Lorvivo.AmalgamationTool.Tracing.Library;

namespace Lorvivo.AmalgamationTool.Schema
{
    public class SchemaManager : ISchemaManager
    {
        public IList<Uri> UpdateUris { get; set; }

        public string Name { get; set; }

        public XmlSchemaSet SchemaSet
        {
            get { return _schemaSet; }
        }

        /// <summary>
        /// Returns the earliest LastSuccessfulConnection across all URIs, e.g. times t1 and t2 with
        /// t1 earlier give t1; with no saved states it is default(DateTime).
        /// </summary>
        public DateTime LastSuccessfulConnection
        {
            get
            {
                if (_state.SchemaStates.Any())
                {
                    DateTime lastConnect = default(DateTime);

                    foreach (SchemaState state in _state.SchemaStates)
                    {
                        // default(DateTime) stands for "nothing chosen yet", so the first state's
                        // value is always taken before any comparison.
                        if (lastConnect == default(DateTime) || state.LastSuccessfulConnection < lastConnect)
                            lastConnect = state.LastSuccessfulConnection;
                    }

                    return lastConnect;
                }

                return default(DateTime);
            }
        }

        /// <summary>
        /// The earliest LastUpdate across all URIs, found the same way; default(DateTime) when
        /// there are no states.
        /// </summary>
        public DateTime DateOfOldestSchema
        {
            get
            {
                if (_state.SchemaStates.Any())
                {
                    DateTime oldestDateTime = default(DateTime);

                    foreach (SchemaState state in _state.SchemaStates)
                    {
                        if (oldestDateTime == default(DateTime) || state.LastUpdate < oldestDateTime)
                            oldestDateTime = state.LastUpdate;
                    }

                    return oldestDateTime;
                }

                return default(DateTime);
            }
        }

        /// <summary>
        /// The latest LastUpdate across all URIs; default(DateTime) when there are no states.
        /// </summary>
        public DateTime DateOfNewestSchema
        {
            get
            {
                if (_state.SchemaStates.Any())
                {
                    DateTime newestDateTime = default(DateTime);

                    foreach (SchemaState state in _state.SchemaStates)
                    {
                        if (newestDateTime == default(DateTime) || state.LastUpdate > newestDateTime)
                            newestDateTime = state.LastUpdate;
                    }

                    return newestDateTime;
                }

                return default(DateTime);
            }
        }

        /// <summary>
        /// A read-only snapshot of the current state; ReadState replaces that state on each
        /// CheckForUpdates, so a list taken earlier is not updated.
        /// </summary>
        public IList<SchemaState> SchemaStates
        {
            get { return _state.SchemaStates; }
        }

        public void CheckForUpdates()
        {
            // Each call starts from an empty schema set, so schemas added by an earlier call are
            // not kept.
            _schemaSet = new XmlSchemaSet();
            // Reloading the saved state first gives each URI its stored LastUpdate and connection
            // history before any download.
            ReadState();
            
            if (UpdateUris.Count() > 0)
            {
                foreach (Uri schemaUri in UpdateUris)
                {

                    // The state indexer returns null for a URI it has never seen, so a fresh entry
                    // is created and stored for that URI.
                    SchemaState state = _state[schemaUri];
                    if (state == null)
                    {
                        state = new SchemaState(schemaUri);
                        _state[schemaUri] = state;
                    }

                    string leafName = schemaUri.Segments.Last();

                    try
                    {
                        CheckForUpdates(state);
                    }
                    catch (Exception ex)
                    {
                        // A failed update is tolerated when a cached copy with the same file name
                        // exists, so the run goes on from that file; only a URI with no cached
                        // file stops the run.
                        if (!File.Exists(Path.Combine(SchemaCacheFolder, leafName)))
                        {
                            throw new Exception(string.Format("An occured while updating {0}", schemaUri.AbsoluteUri),ex);
                        }
                    }
                }

                // All schema updates will be in the same directory, so just process the first.
                AddSchema(Path.Combine(SchemaCacheFolder, UpdateUris[0].Segments.Last()));

                // State is saved only after AddSchema succeeds; if loading the schema throws, the
                // connection results recorded above are not written.
                WriteState();
            }
            
            // Compile also runs when UpdateUris is empty, and then works on an empty set.
            SchemaSet.Compile();
            
        }

        /// <summary>
        /// Refreshes one cached schema and records the outcome in its state; on failure
        /// LastConnectionResult takes the message and the exception is rethrown.
        /// </summary>
        void CheckForUpdates(SchemaState state)
        {
            string leafName = state.SchemaUri.Segments.Last();
            string localPath = Path.Combine(SchemaCacheFolder, leafName);

            FileInfo localFileInfo;
            // A cached file's write time overrides the saved LastUpdate, and that time drives both
            // the If-Modified-Since request and the file comparison below.
            if (File.Exists(localPath))
            {
                localFileInfo = new FileInfo(localPath);
                state.LastUpdate = localFileInfo.LastWriteTimeUtc;
            }

            switch (state.SchemaUri.Scheme)
            {
                case "http":
                case "https":

                    SchemaWebClient client = new SchemaWebClient(state.LastUpdate);

                    try
                    {

                        // SchemaWebClient sends LastUpdate as If-Modified-Since, so only a changed
                        // schema comes back as a full body.
                        byte[] fileData = client.DownloadData(state.SchemaUri);

                        using (TextWriter writer = new StreamWriter(localPath))
                        {
                            // The bytes are decoded as UTF-8 and written through a StreamWriter,
                            // whose default encoding is also UTF-8.
                            writer.Write(Encoding.UTF8.GetString(fileData));
                        }

                        localFileInfo = new FileInfo(localPath);
                        // Stamping the file with the server's Last-Modified time means the next
                        // run asks the server about changes since that same server time.
                        localFileInfo.LastWriteTimeUtc = client.RemoteDateTime;
                        localFileInfo.Refresh();

                        state.LastUpdate = client.RemoteDateTime;
                        state.LastConnectionResult = null;
                        state.LastSuccessfulConnection = DateTime.UtcNow;
                    }
                    catch (WebException ex)
                    {
                        state.LastConnectionResult = ex.Message;
                        // A 304 Not Modified arrives as a WebException. It counts as a successful
                        // contact and leaves the cached file and LastUpdate untouched, though
                        // LastConnectionResult keeps the exception message.
                        if (ex.Response is HttpWebResponse && ((HttpWebResponse)(ex.Response)).StatusCode == HttpStatusCode.NotModified)
                        {
                            state.LastSuccessfulConnection = DateTime.UtcNow;
                            return;
                        };
                        throw;
                    }
                    catch (Exception ex)
                    {
                        state.LastConnectionResult = ex.Message;
                        throw;
                    }
                    break;

                case "file":
                    try
                    {
                        // We only want to worry about updating the Cache version if the URI references
                        // a file outside of the Cache.
                        if (Path.GetDirectoryName(state.SchemaUri.LocalPath) != SchemaCacheFolder)
                        {
                            FileInfo schemaInfo = new FileInfo(state.SchemaUri.LocalPath);
                            // The copy happens only when the source is newer than LastUpdate,
                            // which at this point is the cached copy's write time when a cached
                            // copy exists.
                            if (schemaInfo.LastWriteTimeUtc > state.LastUpdate)
                            {
                                // Overwriting is allowed so that a newer source replaces the
                                // cached file of the same name.
                                File.Copy(state.SchemaUri.LocalPath, Path.Combine(SchemaCacheFolder, Path.GetFileName(state.SchemaUri.LocalPath)), true);
                            }
                        }

                        state.LastConnectionResult = null;
                        state.LastSuccessfulConnection = DateTime.UtcNow;
                    }
                    catch (Exception ex)
                    {
                        state.LastConnectionResult = ex.Message;
                        throw;
                    }

                    break;

                default:
                    // Any other scheme, e.g. ftp, is rejected here; the outer CheckForUpdates
                    // still goes on when a cached file exists for that URI.
                    throw new UnexpectedException(string.Format("The URI scheme '{0}' is not supported", state.SchemaUri.Scheme));
            }
        }

        void WriteState()
        {
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
            };

            // State goes to state.xml beside the cached schemas, so each Name has its own state
            // file.
            using (XmlWriter xmlWriter = XmlWriter.Create(Path.Combine(SchemaCacheFolder, "state.xml"), settings))
            {
                try
                {
                    XmlSerializer x = new XmlSerializer(typeof(SchemaManagerState));
                    x.Serialize(xmlWriter, _state);
                }
                catch (Exception)
                {
                    // Do NOT stomp over the stack!
                    throw;
                }
            }
        }

        void ReadState()
        {
            // Any read failure, including a missing state.xml on the first run, falls back to an
            // empty state below.
            try
            {
                // First see if we can load the state, which contains information about the
                // last successful connection (we may not have managed to connect since
                // the user did an update).
                using (XmlReader r = XmlReader.Create(Path.Combine(SchemaCacheFolder, "state.xml")))
                {
                    XmlSerializer x = new XmlSerializer(typeof(SchemaManagerState));
                    _state = (SchemaManagerState)x.Deserialize(r);
                }
            }
            catch (Exception)
            {
                _state = new SchemaManagerState();
            }

        }

        /// <summary>
        /// The folder is worked out again on every access; the fallback path may create
        /// directories.
        /// </summary>
        string SchemaCacheFolder
        {
            get
            {
                // Does the schema directory exist in the same location as the executable?
                string dir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

                // Example: with Name "Main", the candidate is a Schema\Main folder beside the
                // running assembly, and it is used only if it already exists.
                dir = Path.Combine(dir, "Schema\\" + Name);

                if (Directory.Exists(dir))
                {
                    return dir;
                }

                // OK, fall back to the shared application data.

                dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                // Otherwise each level of the path under the user's application data folder is
                // created as needed, ending in a folder named after Name.
                foreach (string part in new List<string>
                {
                    "LORVIVO", "Amalgamation Tool", "Schema", Name
                })
                {
                    dir = Path.Combine(dir, part);
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                }

                return dir;
            }
        }

        void AddSchema(string pathName)
        {
            using (TextReader reader = new StreamReader(pathName))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // The base URI is the schema's folder plus a trailing backslash, so relative
                // include and import locations resolve against the cache folder.
                using (XmlReader schemaReader = XmlReader.Create(reader, settings, Path.GetDirectoryName(pathName) + "\\"))
                {
                    // With no validation handler, XmlSchema.Read throws on schema errors instead
                    // of reporting them.
                    XmlSchema schema = XmlSchema.Read(schemaReader, null);
                    _schemaSet.Add(schema);
                }
            }
        }

        /// <summary>
        /// Null until CheckForUpdates has run.
        /// </summary>
        XmlSchemaSet _schemaSet;
        /// <summary>
        /// Starts empty; ReadState replaces it with whatever state.xml holds.
        /// </summary>
        SchemaManagerState _state = new SchemaManagerState();

        readonly System.Diagnostics.TraceSource _trace = ServiceLocator.Instance.SafeInvoke<ITraceService, System.Diagnostics.TraceSource>(s => s[TraceSources.SchemaManagerSource]);
    }
}
