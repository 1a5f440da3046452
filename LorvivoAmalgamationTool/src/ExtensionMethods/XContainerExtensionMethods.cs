using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using Lorvivo.AmalgamationTool.Misc;

namespace Lorvivo.AmalgamationTool.ExtensionMethods
{
    static class XContainerExtensionMethods
    {
        /// <summary>
        /// Drops only consecutive repeats: children A, A, B, A give A, B, A, not a distinct set.
        /// </summary>
        public static List<string> GetUniqueNames(this XContainer container)
        {
            List<string> childNames = new List<string>();
            string lastAddedName = null;

            foreach (var child in container.Elements())
            {
                if (child.Name.ToString() != lastAddedName)
                {
                    lastAddedName = child.Name.ToString();
                    childNames.Add(lastAddedName);
                }
            }

            return childNames;
        }

        /// <summary>
        /// Matches the full expanded name, so namespaced elements need the "{namespace}local" form.
        /// </summary>
        public static List<XElement> GetElementsByName(this XContainer container, string name)
        {
            return (from element in container.Elements()
                   where element.Name.ToString() == name
                   select element).ToList();
        }

        /// <summary>
        /// Gets the path leading to this container, where elements are decorated with their identity
        /// attrbutes as given by their identity strategy (if any).
        /// </summary>
        /// <remarks>
        /// This is intended for reporting purposes only, as this method requires that a service be 
        /// available providing identity strategies; without it the plain element path is returned.
        /// </remarks>
        public static string GetInstancePath(this XContainer container)
        {
            // Requires a service to provide identity strategies for individual elements.
            IElementIdentityStrategyProvider provider 
                = ServiceLocator.Instance.GetService<IElementIdentityStrategyProvider>();

            XElement element = container as XElement;

            if (element != null)
            {
                if (provider == null)
                {
                    return element.GetXPath();
                }

                string instancePath = element.FormatItem(provider);

                // Each ancestor is formatted with its own identity strategy, so identities appear
                // at every level.
                for (XElement ancestor = container.Parent; ancestor != null; ancestor = ancestor.Parent)
                    instancePath = ancestor.FormatItem(provider) + "/" + instancePath;

                return instancePath;
            }

            return "/";
        }
    }
}
