/*
 * Identifies an element by the values of the child elements named in IdentityMembers, and builds a
 * readable form of that identity for messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool
{
    public class SimpleElementIdentityStrategy : IElementIdentityStrategy
    {
        private readonly List<string> _identityMembers;

        public SimpleElementIdentityStrategy(IEnumerable<string> identityMembers)
        {
            _identityMembers = new List<string>(identityMembers);
        }

        public List<string> IdentityMembers => _identityMembers;

        public IElementIdentity CreateIdentity(XElement element) => new SimpleElementIdentity(this, element);

        /// <summary>
        /// Only members with exactly one matching child are included. For example, members Id and
        /// Code on an element with one Id of 7 and two Code children give "Id=7". Any exception
        /// returns its type name instead of a message.
        /// </summary>
        public string FormatIdentity(XElement element)
        {
            try
            {
                List<string> identity = new List<string>();
                foreach (string memberName in IdentityMembers)
                {
                    if (element.Elements(memberName).Count() == 1)
                    {
                        string value = element.Elements(memberName).First().Value;
                        identity.Add($"{memberName}={value}");
                    }
                }

                return string.Join(" and ", identity);
            }
            catch (Exception exception)
            {
                return exception.GetType().Name;
            }
        }
    }
}
