/*
 * Compares element values ignoring case under invariant culture rules; attribute and child
 * comparison are inherited unchanged.
 */
using System;

namespace Lorvivo.AmalgamationTool
{
    public class CaseInsensitiveElementEqualityStrategy : DefaultElementEqualityStrategy
    {
        public override bool CompareValues(string valueA, string valueB)
        {
            return (string.Compare(valueA, valueB, StringComparison.InvariantCultureIgnoreCase) == 0);
        }
    }
}
