/*
 * Holds the saved update history for each schema URI and reads and writes it as XML by hand.
 * SchemaManagerState keeps one SchemaState per URI; its ReadXml and WriteXml handle the list of
 * Schema elements and pass each element's contents to SchemaState. SchemaState reads or writes the
 * URI, the connection result and two timestamps as child elements. XmlSerializer supplies the
 * outer root element on both sides.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Lorvivo.AmalgamationTool.ExtensionMethods;

namespace Lorvivo.AmalgamationTool.Schema
{
    public class SchemaManagerState : IXmlSerializable
    {
        readonly Dictionary<Uri, SchemaState> _states = new Dictionary<Uri, SchemaState>();

        internal SchemaState this[Uri uri]
        {
            get
            {
                SchemaState state;
                // TryGetValue leaves state null for an unknown URI, so the getter returns null
                // rather than throwing; the setter replaces any existing entry.
                _states.TryGetValue(uri, out state);
                return state;
            }
            set { _states[uri] = value; }
        }

        public IList<SchemaState> SchemaStates
        {
            get
            {
                // Copied into a new list on every read, so later changes to the dictionary do not
                // show in a list already handed out, and callers cannot change it.
                List<SchemaState> list = new List<SchemaState>(_states.Values);
                return list.AsReadOnly();
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // An empty root, as in a state file with no schemas, is consumed here and leaves the
            // dictionary empty.
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                return;
            }

            reader.ReadStartElement();
            // Loops while the reader sits on a start element; the root's end tag stops the loop
            // and is consumed below.
            while (reader.IsStartElement())
            {
                if (reader.Name == "Schema")
                {
                    SchemaState state = new SchemaState();
                    state.ReadXml(reader);
                    // A later Schema element with the same URI replaces an earlier one.
                    _states[state.SchemaUri] = state;
                }
                else
                {
                    // Skipping keeps elements this reader does not know from stopping the load.
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Each state is wrapped in its own Schema element, the name ReadXml looks for.
            foreach (SchemaState state in _states.Values)
            {
                writer.WriteStartElement("Schema");
                state.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion
    }

    public class SchemaState : IXmlSerializable
    {
        Uri _schemaUri;
        DateTime _lastUpdate;
        DateTime _lastSuccessfulConnection;
        string _lastConnectionResult;

        /// <summary>
        /// Used when loading; every field keeps its default until ReadXml fills it.
        /// </summary>
        public SchemaState()
        {
        }

        public SchemaState(Uri schemaUri)
        {
            _schemaUri = schemaUri;
            _lastSuccessfulConnection = default(DateTime);
        }

        public Uri SchemaUri
        {
            get { return _schemaUri; }
            set { _schemaUri = value; }
        }

        public DateTime LastSuccessfulConnection
        {
            get { return _lastSuccessfulConnection; }
            set { _lastSuccessfulConnection = value; }
        }

        public string LastConnectionResult
        {
            get { return _lastConnectionResult; }
            set { _lastConnectionResult = value; }
        }

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set { _lastUpdate = value; }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// The reader arrives on a Schema element, and its child elements may come in any order.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                return;
            }

            reader.ReadStartElement();
            while (reader.IsStartElement())
            {
                if (reader.Name == "Uri")
                {
                    // ReadElementContentAsString moves past the whole element, so the loop
                    // advances without an explicit Read.
                    _schemaUri = new Uri(reader.ReadElementContentAsString());
                }
                else if (reader.Name == "LastSuccessfulConnection")
                {
                    // Written with the round-trip "O" format; RoundtripKind reads it back and
                    // keeps the kind.
                    _lastSuccessfulConnection = DateTime.Parse(reader.ReadElementContentAsString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
                else if (reader.Name == "LastConnectionResult")
                {
                    // A null result is written as an empty element, so it reads back as an empty
                    // string, not null.
                    _lastConnectionResult = reader.ReadElementContentAsString();
                }
                else if (reader.Name == "LastUpdate")
                {
                    _lastUpdate = DateTime.Parse(reader.ReadElementContentAsString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString("Uri", _schemaUri.ToString());
            // The "O" format keeps full precision and the DateTime kind, matching the
            // RoundtripKind parsing in ReadXml.
            writer.WriteElementString("LastSuccessfulConnection", _lastSuccessfulConnection.ToString("O"));
            writer.WriteElementString("LastConnectionResult", _lastConnectionResult);
            writer.WriteElementString("LastUpdate", _lastUpdate.ToString("O"));
        }

        #endregion
    }
}
