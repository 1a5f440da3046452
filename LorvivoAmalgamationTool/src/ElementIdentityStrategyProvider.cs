/*
 * Maps slash-separated paths to identity strategies and resolves an element's path to one of them.
 * Registration splits a path into segments, fixes the shared root from the first path and stores
 * the strategy under the joined segments; the type-name overload first resolves the name through
 * the custom strategy manager. Lookup trims the incoming path to start at the root before
 * searching the map. Registrations must come before lookups, since no root exists until the first
 * one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Lorvivo.AmalgamationTool.Misc;

namespace Lorvivo.AmalgamationTool
{
    /// <summary>
    /// Maps paths to identity strategies under a common root segment, using the same rules as the
    /// equality provider.
    /// </summary>
    public class ElementIdentityStrategyProvider : IElementIdentityStrategyProvider
    {
        /// <summary>
        /// Keys are root-first paths joined by single slashes, such as "Return/Module".
        /// </summary>
        private readonly Dictionary<string, IElementIdentityStrategy> _identityMap = new Dictionary<string, IElementIdentityStrategy>();
        /// <summary>
        /// Null until the first registration, then fixed for the provider's lifetime.
        /// </summary>
        private string _root;
        private readonly ICustomStrategyManager _customStrategyManager;

        public ElementIdentityStrategyProvider()
        {
            // The manager is fetched once here, so the type-name overload uses whatever the
            // locator held at construction.
            _customStrategyManager = ServiceLocator.Instance.GetService<ICustomStrategyManager>();
        }

        public int Count
        {
            get
            {
                return _identityMap.Count;
            }
        }

        /// <summary>
        /// Null while nothing is registered.
        /// </summary>
        public string Root
        {
            get { return _root; }
        }

        public void RegisterStrategy(string xpath, IElementIdentityStrategy strategy)
        {
            // Empty segments are dropped, so "/A/B" and "A//B/" both give "A" and "B".
            var segments = xpath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

            if (segments.Length == 0)
            {
                throw new ConfigurationErrorsException(
                    string.Format(
                        "The XPath attribute of an identity strategy must contain at least one segment"));
            }

            if (_root == null)
            {
                // For example, after "Return/Module" is registered, "Other/X" throws below.
                _root = segments[0];
            }
            else if (_root != segments[0])
            {
                throw new ConfigurationErrorsException(
                    string.Format(
                        "The XPath attributes of all identity strategies must have a common root segment"));
            }

            // Keyed as lookups build their keys; a repeated path replaces the earlier strategy.
            _identityMap[string.Join("/", segments)] = strategy;
        }

        public void RegisterStrategy(string xpath, string strategyTypename)
        {
            // The resolved strategy then goes through the same segment and root checks.
            var strategy = _customStrategyManager.GetIdentityStrategy(strategyTypename);
            RegisterStrategy(xpath, strategy);
        }

        public IElementIdentityStrategy GetIdentityStrategy(string xpath)
        {
            if (_root != null)
            {
                // Segments before the first one equal to the root are dropped before the lookup.
                var segments = xpath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                List<string> pertinentsegments = null;

                foreach (var s in segments)
                {
                    // Only the first root occurrence starts collecting; with root "Return",
                    // "Return/A/Return" is kept whole.
                    if ((s == _root) && (pertinentsegments == null))
                    {
                        pertinentsegments = new List<string>();
                    }

                    if (pertinentsegments != null)
                    {
                        pertinentsegments.Add(s);
                    }
                }

                // A path without the root segment skips the lookup.
                if (pertinentsegments != null)
                {
                    var path = string.Join("/", pertinentsegments);
                    IElementIdentityStrategy strategy;
                    if (_identityMap.TryGetValue(path, out strategy))
                    {
                        return strategy;
                    }
                }
            }

            // Unlike the equality provider, this never returns null; unmatched paths get the
            // default identity.
            return new DefaultElementIndentityStrategy();
        }
    }
}
