/*
 * An identity key whose equality compares the text of the child members that its strategy lists.
 * Each member must occur exactly once in both elements; a miscount is recorded as a fatal
 * IdentityError. Recorded errors go to the error handler from the service locator when one exists,
 * and then a FatalAmalgamationException is raised. The hash combines the same member texts, so
 * equal identities hash alike.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorvivo.AmalgamationTool.Errors;
using Lorvivo.AmalgamationTool.Exceptions;

namespace Lorvivo.AmalgamationTool
{
    internal class SimpleElementIdentity : IElementIdentity
    {
        private readonly SimpleElementIdentityStrategy _strategy;
        private readonly XElement _element;
        private readonly Dictionary<string, string> _memberValues;
        private readonly IAmalgamationErrorHandler _errorHandler;

        public SimpleElementIdentity(SimpleElementIdentityStrategy strategy, XElement element)
        {
            // The handler may be null, in which case errors surface only through the exception.
            _errorHandler = ServiceLocator.Instance.GetService<IAmalgamationErrorHandler>();

            _strategy = strategy;
            _element = element;
            _memberValues = new Dictionary<string, string>();
        }

        public XElement Element
        {
            get { return _element; }
        }

        protected bool Equals(SimpleElementIdentity that)
        {
            var errors = new AmalgamationErrorCollection();

            // With members Id and Code, A having Id 1 and Code x and B having Id 1 and Code y
            // gives false at Code. If B instead has two Code children, an error is recorded
            // instead.
            foreach (var member in _strategy.IdentityMembers)
            {
                IAmalgamationError error = null;

                var members1 = new List<XElement>(Element.Elements(member));
                var members2 = new List<XElement>(that.Element.Elements(member));

                // Count() is taken on the whole list, so both a missing member and a repeated
                // member are errors.
                if (members1.Count() != 1)
                {
                    error = new IdentityError(ErrorLevel.Fatal,
                        string.Format(
                            "Expected exactly one occurence of the identity constraint '{0}' in the element '{1}'",
                            member, Element.Name), Element);

                    errors.Add(error);
                }

                if (members2.Count() != 1)
                {
                    error = new IdentityError(ErrorLevel.Fatal,
                        string.Format(
                            "Expected exactly one occurence of the identity constraint '{0}' in the element '{1}'",
                            member, that.Element.Name), that.Element);

                    errors.Add(error);
                }

                // A mismatch is only tested while every member so far is well formed, so errors
                // already collected are always reported below.
                if (!errors.Any() &&
                    !Equals(members1[0].Value, members2[0].Value))
                {
                    return false;
                }
            }

            // Errors are handed on before the exception, so the handler sees them even though the
            // comparison is abandoned.
            if (_errorHandler != null)
            {
                _errorHandler.AddErrors(errors);
            }

            if (errors.ErrorLevel >= ErrorLevel.Fatal)
            {
                throw new FatalAmalgamationException("One or more errors occured while comparing element identities");
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SimpleElementIdentity)obj);
        }

        public override int GetHashCode()
        {
            // Element.Element(member) reads the first matching child, and a missing member hashes
            // as the empty string. For members Id and Code, the hash is
            // ((0*397)^h(Id))*397^h(Code).
            if (_memberValues == null)
            {
                return 0;
            }
            // Equal identities hold the same member values, so the hash is taken from those.
            return _strategy.IdentityMembers.Aggregate(0, (hash, member) => (hash * 397) ^ (Element.Element(member)?.Value ?? string.Empty).GetHashCode());
        }
    }
}
