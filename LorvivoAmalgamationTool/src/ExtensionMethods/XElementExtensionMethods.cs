using Lorvivo.AmalgamationTool.ExtensionMethods;
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool.ExtensionMethods
{
    static class XElementExtensionMethods
    {
        /// <summary>
        /// Text of the element's direct text and CDATA nodes only. Null if there are none; more
        /// than one such node, for example text split by a child element, throws.
        /// </summary>
        public static string GetImmediateValue(this XElement element)
        {
            string value = null;

            foreach (XText text in element.Nodes().Where(node => node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.CDATA))
            {
                if (value != null)
                    throw new NotImplementedException();

                value = text.Value;
            }

            return value;
        }

        /// <summary>
        /// Provides a simplistic xpath, like the old CE Schema Builder, e.g. COURSE_TRAVEL/COSURSETRAVEL 
        /// i.e. it doesn't take positions into account.
        /// </summary>
        public static string GetXPath(this XElement element)
        {
            // Uses the full expanded names, so a namespaced element shows as {namespace}name in
            // each step.
            string path = element.Name.ToString();

            for (XElement ancestor = element.Parent; ancestor != null; ancestor = ancestor.Parent)
                path = ancestor.Name + "/" + path;

            return path;
        }

        /// <summary>
        /// Gets the local name of this element, for use in an instance path.
        /// </summary>
        /// <remarks>
        /// If the identity strategy for this element is not null and gives an identity text, 
        /// the name is decorated with that text in square brackets.
        /// </remarks>
        public static string FormatItem(this XElement element, IElementIdentityStrategyProvider strategyProvider)
        {
            string result;

            // The strategy is looked up by the name-only xpath, so all elements at the same path
            // share one strategy.
            IElementIdentityStrategy strategy = strategyProvider.GetIdentityStrategy(element.GetXPath());

            if (strategy != null)
            {
                string identityText = strategy.FormatIdentity(element);

                if (!String.IsNullOrEmpty(identityText))
                {
                    result = String.Format("{0}[{1}]", element.Name.LocalName, identityText);
                }
                else
                {
                    result = element.Name.LocalName;
                }
            }
            else
            {
                result = element.Name.LocalName;
            }

            return result;
        }
    }
}
