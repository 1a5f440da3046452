/*
 * Maps XPath strings to equality strategies. Strategies are registered directly, or by type name
 * through a custom strategy manager fetched from the service locator at construction. All
 * registered paths must share their first segment, which becomes the root. A lookup discards
 * everything before the first occurrence of that root, so a path that starts above the root still
 * finds a strategy registered from the root down. Unmatched paths return null.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Lorvivo.AmalgamationTool.Misc;

namespace Lorvivo.AmalgamationTool
{
    public class ElementEqualityStrategyProvider : IElementEqualityStrategyProvider
    {
        private readonly Dictionary<string, IElementEqualityStrategy> _equalityMap =
            new Dictionary<string, IElementEqualityStrategy>();

        /// <summary>
        /// The root is set by the first registration and fixed afterwards; while it is null, every
        /// lookup returns null.
        /// </summary>
        private string _root;
        private readonly ICustomStrategyManager _customStrategyManager;

        public ElementEqualityStrategyProvider()
        {
            _customStrategyManager = ServiceLocator.Instance.GetService<ICustomStrategyManager>();
        }

        public int Count
        {
            get { return _equalityMap.Count; }
        }

        public void RegisterStrategy(string xpath, IElementEqualityStrategy strategy)
        {
            // Empty entries are dropped, so "/a//b/" and "a/b" both yield the segments a and b and
            // share one map key.
            var segments = xpath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 0)
            {
                throw new ConfigurationErrorsException(
                    string.Format(
                        "The XPath attribute of an equality strategy must contain at least one segment"));
            }

            // Registering the same path again replaces the earlier strategy.
            if (_root == null)
            {
                _root = segments[0];
            }
            else if (_root != segments[0])
            {
                throw new ConfigurationErrorsException(
                    string.Format(
                        "The XPath attributes of all equality strategies must have a common root segment"));
            }

            // The map key is the segments joined with single slashes and no leading slash, the
            // form in which lookups build their keys.
            _equalityMap[string.Join("/", segments)] = strategy;
        }

        /// <summary>
        /// This overload relies on the manager captured at construction, so the manager must be in
        /// the locator before this provider is created.
        /// </summary>
        public void RegisterStrategy(string xpath, string strategyTypename)
        {
            var strategy = _customStrategyManager.GetEqualityStrategy(strategyTypename);
            RegisterStrategy(xpath, strategy);
        }

        public IElementEqualityStrategy GetEqualityStrategy(string xpath)
        {
            if (_root != null)
            {
                var segments = xpath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);

                List<string> pertinentsegments = null;

                // Segments are kept from the first root onward. With root "Root", the query
                // "/Doc/Root/Items/Item" yields the key "Root/Items/Item".
                foreach (var s in segments)
                {
                    if ((s == _root) && (pertinentsegments == null))
                    {
                        pertinentsegments = new List<string>();
                    }

                    if (pertinentsegments != null)
                    {
                        pertinentsegments.Add(s);
                    }
                }

                // A path that never contains the root falls outside every registration and gets
                // null.
                if (pertinentsegments != null)
                {
                    var path = string.Join("/", pertinentsegments);
                    IElementEqualityStrategy strategy;
                    if (_equalityMap.TryGetValue(path, out strategy))
                    {
                        return strategy;
                    }
                }
            }

            return null;
        }
    }
}
