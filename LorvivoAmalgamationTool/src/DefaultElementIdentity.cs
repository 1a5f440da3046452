/*
 * Wraps an element as an identity key. Two keys match when the element names are equal and, if
 * both immediate values are non-empty, those values agree under the strategy registered for the
 * first element's XPath. When no provider is registered, plain string equality decides instead.
 */
using System.Xml.Linq;
using Lorvivo.AmalgamationTool.ExtensionMethods;

namespace Lorvivo.AmalgamationTool
{
    internal class DefaultElementIdentity : IElementIdentity
    {
        private readonly XElement _element;

        public DefaultElementIdentity(XElement element)
        {
            _element = element;
        }

        public XElement Element
        {
            get { return _element; }
        }

        protected bool Equals(DefaultElementIdentity that)
        {
            var valueA = _element.GetImmediateValue();
            var valueB = that._element.GetImmediateValue();

            if (Equals(_element.Name, that.Element.Name))
            {
                // If either immediate value is empty, the names alone decide, so a valueless
                // element matches any same-named element.
                if (!string.IsNullOrEmpty(valueA) && !string.IsNullOrEmpty(valueB))
                {
                    // The provider is fetched from the locator on every comparison, so a provider
                    // registered after this identity was built is still used.
                    var equalityStrategyProvider =
                        ServiceLocator.Instance.GetService<IElementEqualityStrategyProvider>();

                    if (equalityStrategyProvider != null)
                    {
                        var strategy = equalityStrategyProvider.GetEqualityStrategy(_element.GetXPath())
                                       ?? new DefaultElementEqualityStrategy();

                        if (!strategy.CompareValues(valueA, valueB))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (valueA != valueB)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DefaultElementIdentity) obj);
        }

        /// <summary>
        /// Only the name is hashed because Equals can treat elements with different value text as
        /// equal, for example under a case-insensitive strategy.
        /// </summary>
        public override int GetHashCode()
        {
            if (_element == null)
            {
                return 0;
            }
            return _element.Name.GetHashCode();
        }
    }
}
