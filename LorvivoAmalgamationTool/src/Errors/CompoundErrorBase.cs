/*
 * Reports one problem that involves two elements, such as a clash between a pair. The constructor
 * wraps each element in an AmalgamationErrorBase that carries that element's location. The
 * compound itself keeps only the level and message and exposes fixed placeholders for line,
 * position and file name. ToString prints the compound line first, then each located sub-error
 * indented beneath it.
 */
using System.Collections.Generic;
using System.Text;
using Lorvivo.AmalgamationTool.ExtensionMethods;

namespace Lorvivo.AmalgamationTool.Errors
{
    public class CompoundErrorBase : IAmalgamationError
    {
        public CompoundErrorBase(ErrorLevel errorLevel, string message, System.Xml.Linq.XContainer elementA, System.Xml.Linq.XContainer elementB)
        {
            ErrorLevel = errorLevel;
            Message = message;
            // ErrorLevel is assigned before this line so both sub-errors inherit it; their message
            // "See above" points back to the compound's header line.
            _errorA = new AmalgamationErrorBase(ErrorLevel, "See above", elementA);
            _errorB = new AmalgamationErrorBase(ErrorLevel, "See above", elementB);
        }

        #region IAmalgamationError Members

        public string Message { get; protected set; }

        public ErrorLevel ErrorLevel { get; protected set; }

        public int LineNumber { get { return 0; } }

        public int LinePosition { get { return 0; } }

        public string Filename { get { return "Compound Error"; }}

        public string InstancePath { get; protected set; }

        /// <summary>
        /// Builds a new two-item list on every call, so changes a caller makes to it do not reach
        /// this error.
        /// </summary>
        public IList<IAmalgamationError> Errors
        {
            get { return new List<IAmalgamationError>(new[] { _errorA, _errorB }); }
        }

        #endregion

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            // Output looks like "Compound Error(): Info: message", then two tab-indented sub-error
            // lines, each ending with a newline.
            builder.AppendFormat("{0}(): {1}: {2}", Filename, ErrorLevel, Message);
            builder.AppendLine();
            builder.Append("\t");
            builder.Append(_errorA.ToString());
            builder.AppendLine();
            builder.Append("\t");
            builder.Append(_errorB.ToString());
            builder.AppendLine();

            return builder.ToString();
        }

        readonly IAmalgamationError _errorA;
        readonly IAmalgamationError _errorB;
    }
}
