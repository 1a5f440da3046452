/*
 * An Info-level compound error raised when the relative order of two named element kinds cannot be
 * worked out; it points at both containers.
 */
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool.Errors
{
    class SequenceWarning : CompoundErrorBase
    {
        public SequenceWarning(XContainer containerA, XContainer containerB, string nameA, string nameB)
            : base(ErrorLevel.Info, string.Format("Could not determine the correct order of elements '{0}' and '{1}'", nameA, nameB), containerA, containerB)
        {
        }
    }
}
