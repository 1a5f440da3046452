/*
 * Decides whether two XML elements or containers match. Values compare under invariant culture,
 * and attribute sets match only when Vennomatic, pairing by name and value, reports nothing in
 * ANotB or BNotA. Children take part only when their immediate value is non-empty. Each child pair
 * is matched through CompareElements, which asks the provider for the strategy registered under
 * the child's XPath. The provider comes from the service locator when the strategy is constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorvivo.AmalgamationTool.ExtensionMethods;
using Lorvivo.AmalgamationTool.Sets;

namespace Lorvivo.AmalgamationTool
{
    public class DefaultElementEqualityStrategy : IElementEqualityStrategy
    {
        private readonly IElementEqualityStrategyProvider _strategyProvider;

        public DefaultElementEqualityStrategy()
        {
            // The provider is captured once here, so it must be registered in the locator before
            // this strategy is created; if it is absent the field is null and CompareElements uses
            // its fallback branch.
            _strategyProvider = ServiceLocator.Instance.GetService<IElementEqualityStrategyProvider>();
        }

        public virtual bool CompareValues(string valueA, string valueB)
        {
            return (string.Compare(valueA, valueB, StringComparison.InvariantCulture) == 0);
        }

        public virtual bool CompareAttributes(IEnumerable<XAttribute> attributesA, IEnumerable<XAttribute> attributesB)
        {
            // Attributes pair only when both name and value are equal, so a changed value leaves
            // one attribute on each side and fails below.
            var vennomatic = new Vennomatic<XAttribute>(attributesA, attributesB,
                (a, b) => (a.Name == b.Name) && (a.Value == b.Value));

            vennomatic.Initialise();
            if (vennomatic.ANotB.Count() != 0)
            {
                return false;
            }

            if (vennomatic.BNotA.Count() != 0)
            {
                return false;
            }

            return true;
        }

        public virtual bool CompareChildren(XContainer containerA, XContainer containerB)
        {
            // Children whose immediate value is empty are left out of both the count and the
            // matching, so they never cause a mismatch.
            var containerAChildren = containerA.Elements().Where(element =>
                !string.IsNullOrEmpty(element.GetImmediateValue())
            ).ToList();

            var containerBChildren = containerB.Elements().Where(element =>
                !string.IsNullOrEmpty(element.GetImmediateValue())
            ).ToList();

            // Unequal counts of valued children are rejected before the pairwise matching runs.
            if (containerAChildren.Count != containerBChildren.Count)
            {
                return false;
            }

            // Each pair is tested with CompareElements, so every child is judged by the strategy
            // registered for its own path.
            var vennomatic = new Vennomatic<XElement>(containerAChildren, containerBChildren,
                (a, b) => CompareElements(a, b));

            vennomatic.Initialise();
            if (vennomatic.ANotB.Count() != 0)
            {
                return false;
            }

            if (vennomatic.BNotA.Count() != 0)
            {
                return false;
            }

            return true;
        }

        protected bool CompareElements(XElement elementA, XElement elementB)
        {
            if (elementA.Name != elementB.Name)
            {
                return false;
            }

            if (_strategyProvider != null)
            {
                // The strategy is looked up by the path of elementA alone; with nothing registered
                // there, a fresh default strategy compares values and attributes.
                var strategy = _strategyProvider.GetEqualityStrategy(elementA.GetXPath()) ??
                               new DefaultElementEqualityStrategy();

                if (!strategy.CompareValues(elementA.GetImmediateValue(), elementB.GetImmediateValue()))
                {
                    return false;
                }

                if (!strategy.CompareAttributes(elementA.Attributes(), elementB.Attributes()))
                {
                    return false;
                }
            }
            else
            {
                // Without a provider only the full Value text of each element is compared
                // ordinally, and attributes are ignored.
                if (elementA.Value != elementB.Value)
                {
                    return false;
                }
            }


            return true;
        }
    }
}
