/*
 * Builds one located error report from one of three sources: a schema exception, an XML parse
 * exception, or an element in a loaded document. Each constructor copies the level and message and
 * takes the line and column from its source. Each then reduces the source URI to a display name by
 * the same rule. Only the element constructor fills InstancePath, using GetInstancePath, so
 * InstancePath stays null for the two exception forms. The error is a leaf, so Errors is always
 * null, and ToString joins the fields into one compiler-style line.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Linq;
using System.IO;
using Lorvivo.AmalgamationTool.ExtensionMethods;

namespace Lorvivo.AmalgamationTool.Errors
{
    /// <summary>
    /// Error information for the LORVIVO rules.
    /// </summary>
    internal class AmalgamationErrorBase : IAmalgamationError
    {
        public AmalgamationErrorBase(ErrorLevel errorLevel, string message, XmlSchemaException exception)
        {
            ErrorLevel = errorLevel;
            Message = message;
            LineNumber = exception.LineNumber;
            LinePosition = exception.LinePosition;
            
            if (!string.IsNullOrEmpty(exception.SourceUri))
            {
                Uri sourceUri = new Uri(exception.SourceUri);
                
                if (sourceUri.IsFile)
                {
                    Filename = Path.GetFileName(sourceUri.LocalPath);
                }
                else
                {
                    Filename = sourceUri.ToString();
                }
            }
            else
            {
                // With no source URI the display name falls back to "N/A", so ToString always has
                // something to print before the brackets.
                Filename = "N/A";
            }
        }

        public AmalgamationErrorBase(ErrorLevel errorLevel, string message, XmlException exception)
        {
            ErrorLevel = errorLevel;
            Message = message;
            LineNumber = exception.LineNumber;
            LinePosition = exception.LinePosition;

            if (!string.IsNullOrEmpty(exception.SourceUri))
            {
                Uri sourceUri = new Uri(exception.SourceUri);

                if (sourceUri.IsFile)
                {
                    Filename = Path.GetFileName(sourceUri.LocalPath);
                }
                else
                {
                    Filename = sourceUri.ToString();
                }
            }
            else
            {
                Filename = "N/A";
            }
        }
        
        public AmalgamationErrorBase(ErrorLevel errorLevel, string message, XContainer element)
        {
            ErrorLevel = errorLevel;
            Message = message;
            InstancePath = element.GetInstancePath();

            // Line details exist only when the document was loaded with line information;
            // otherwise LineNumber and LinePosition stay at 0.
            if (element is IXmlLineInfo && ((IXmlLineInfo) element).HasLineInfo())
            {
                IXmlLineInfo lineInfo = element;
                LineNumber = lineInfo.LineNumber;
                LinePosition = lineInfo.LinePosition;
            }

            // An element's BaseUri is empty when its document carries no base URI, which leads to
            // the "N/A" name below.
            if (!string.IsNullOrEmpty(element.BaseUri))
            {
                Uri sourceUri = new Uri(element.BaseUri);

                if (sourceUri.IsFile)
                {
                    Filename = Path.GetFileName(sourceUri.LocalPath);
                }
                else
                {
                    Filename = sourceUri.ToString();
                }
            }
            else
            {
                Filename = "N/A";
            }
        }

        #region IAmalgamationError Members

        public string Message { get; protected set; }

        public ErrorLevel ErrorLevel { get; protected set; }

        public int LineNumber { get; protected set; }

        public int LinePosition { get; protected set; }

        public string Filename { get; protected set; }

        public string InstancePath { get; protected set; }

        /// <summary>
        /// Null rather than an empty list, because a plain error has no sub-errors, unlike
        /// CompoundErrorBase, which returns its pair here.
        /// </summary>
        public IList<IAmalgamationError> Errors
        {
            get { return null; }
        }

        #endregion

        /// <summary>
        /// Produces e.g. "in.xml(12,4): Error: At ROOT/ITEM[7] Missing value"; when InstancePath is
        /// null, nothing is printed between "At" and the message.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}({1},{2}): {3}: At {4} {5}", 
                Filename,
                LineNumber,
                LinePosition,
                ErrorLevel,
                InstancePath, 
                Message);
        }
    }
}
