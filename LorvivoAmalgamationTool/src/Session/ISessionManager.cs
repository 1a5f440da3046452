using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Xml.Schema;
using Lorvivo.AmalgamationTool.Telemetry;

namespace Lorvivo.AmalgamationTool.Session;

/// <summary>
/// Behaviours of an object that can manage the input files and amalgamation process for
/// the application.
/// </summary>
public interface ISessionManager
{
    /// <summary>
    /// Event that is fired when the input files are changed.
    /// </summary>
    event NotifyCollectionChangedEventHandler InputFilesChanged;

    /// <summary>
    /// Gets a readonly collection of the filenames associated with the input files used
    /// by the session manager.
    /// </summary>
     ReadOnlyCollection<string> Filenames { get; }

    /// <summary>
    /// Gets the filename used as the output file.
    /// </summary>
    string MergedFilename { get; }

    /// <summary>
    /// Gets or sets the schemaset used to validate the contents of the
    /// input and output files.
    ///
    /// </summary>
    XmlSchemaSet SchemaSet { get; set; }

    /// <summary>
    /// Adds files to the collection of input files used by the session
    /// manager from the <paramref name="filenames" />
    /// </summary>
    /// <param name="filenames">The list of filenames to be added</param>
    void AddInputFiles(IEnumerable<string> filenames);

    /// <summary>
    /// Clears the input file list.
    /// </summary>
    void ClearInputFiles();

    /// <summary>
    /// Amalgamates the list of XML files contained in the <see cref="Filenames"/> into another XML file that 
    /// contains the <paramref name="targetFileName" />
    /// </summary>
    /// <param name="targetFileName">The filename of the file to be amalgamated.
    /// </param>
    /// <param name="telemetry">Telemetry Logger to be updated with progress
    /// </param>
    Task AmalgamateFiles(string targetFileName, ITelemetryLogger telemetry);
}
