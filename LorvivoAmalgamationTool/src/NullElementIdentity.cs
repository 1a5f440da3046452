/*
 * An identity that equals nothing but itself: its Element is null, and distinct instances never
 * compare equal.
 */
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool
{
    internal class NullElementIdentity : IElementIdentity
    {
        public NullElementIdentity(XElement element)
        {
        }

        public XElement Element
        {
            get { return null; }
        }

        protected bool Equals(NullElementIdentity other)
        {
            // Only the reference check in Equals(object) can ever return true.
            return false;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((NullElementIdentity) obj);
        }
    }
}
