using System;
using System.Collections.Generic;
using System.Xml.Schema;

namespace Lorvivo.AmalgamationTool.Schema;

/// <summary>
/// Behaviour of a class that can provide a set of schema for XML file validation.
/// </summary>
public interface ISchemaManager {
    /// <summary>
    /// Checks the update Uris for newer versions of the schema.
    /// </summary>
    void CheckForUpdates();

    /// <summary>
    /// Gets or sets the collection of online Uris from where the latest schema can be downloaded.
    /// </summary>
    IList<Uri> UpdateUris { get; set; }

    /// <summary>
    /// Gets the date of the most recent successful contact with the update URI.
    /// </summary>
    DateTime LastSuccessfulConnection { get; }

    /// <summary>
    /// Gets a collection of the availability of the schema versions.
    /// </summary>
    IList<SchemaState> SchemaStates { get; }
    /// <summary>
    /// Gets a XmlSchemaSet object containing the most up-to-date schema that is available to the AmalgamationTool.
    /// </summary>
    XmlSchemaSet SchemaSet { get; }

    /// <summary>
    /// Gets a DateTime object specifying the date of the oldest schema file that is availabel to the AmalgamationTool.
    /// </summary>
    DateTime DateOfOldestSchema { get; }

    /// <summary>
    /// Gets a DateTime object specifying the date of the newest schema file that is availabel to the AmalgamationTool.
    /// </summary>
    DateTime DateOfNewestSchema { get; }
}
