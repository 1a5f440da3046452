/*
 * Extends the default child comparison for containers of ModuleSubject elements. Once the base
 * check passes, each side's ModuleSubject children are grouped by their MODSBJ text and COSTCN
 * number, and the MODSBJP numbers in each group are summed. The containers match only when both
 * sides hold the same groups with the same totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorvivo.AmalgamationTool.Errors;
using Lorvivo.AmalgamationTool.ExtensionMethods;
using Lorvivo.AmalgamationTool.Sets;

namespace Lorvivo.AmalgamationTool
{
    public class ModuleElementEqualityStrategy : DefaultElementEqualityStrategy
    {
        
        #region ModuleSubjectKey

        /// <summary>
        /// This is the dictionary key for a group; equality and hash both use the text and the
        /// number, so rows sharing the pair fall into one group.
        /// </summary>
        private class ModuleSubjectKey
        {
            private readonly string _modsbj;
            private readonly int _costcn;

            public ModuleSubjectKey(string modsbj, int costcn)
            {
                _modsbj = modsbj;
                _costcn = costcn;
            }

            protected bool Equals(ModuleSubjectKey other)
            {
                return string.Equals(_modsbj, other._modsbj) && (_costcn == other._costcn);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (this.GetType() != obj.GetType()) return false;
                return Equals((ModuleSubjectKey)obj);
            }

            public override int GetHashCode()
            {
                // The text hash is multiplied by 397 before it is XORed with the number, so
                // swapped or similar pairs are less likely to collide.
                return (_modsbj.GetHashCode() * 397) ^ _costcn;
            }
        }
        
        #endregion

        public override bool CompareChildren(XContainer containerA, XContainer containerB)
        {
            // Child counts and per-child matches must already agree before the totals are
            // compared.
            if (!base.CompareChildren(containerA, containerB))
            {
                return false;
            }

            var table1 = new Dictionary<ModuleSubjectKey, int>();
            var table2 = new Dictionary<ModuleSubjectKey, int>();

            foreach (var moduleSubjectElement in containerA.Elements("ModuleSubject"))
            {
                // First() throws when a ModuleSubject lacks MODSBJ, COSTCN or MODSBJP, and
                // Convert.ToInt32 throws on non-numeric text, so such input ends in an exception
                // rather than false.
                var modsbjp = Convert.ToInt32(moduleSubjectElement.Elements("MODSBJP").First().Value);

                var key = new ModuleSubjectKey(
                    moduleSubjectElement.Elements("MODSBJ").First().Value,
                    Convert.ToInt32(moduleSubjectElement.Elements("COSTCN").First().Value));
                
                int value;
                // Rows (X, 1, 5) and (X, 1, 3) add up to a total of 8 under the key (X, 1).
                if (!(table1.TryGetValue(key, out value)))
                {
                    table1.Add(key, modsbjp);
                }
                else
                {
                    table1[key] += modsbjp;
                }
            }

            // Container B is grouped the same way, giving totals to check against A's.
            foreach (var moduleSubjectElement in containerB.Elements("ModuleSubject"))
            {
                var modsbjp = Convert.ToInt32(moduleSubjectElement.Elements("MODSBJP").First().Value);

                var key = new ModuleSubjectKey(
                    moduleSubjectElement.Elements("MODSBJ").First().Value,
                    Convert.ToInt32(moduleSubjectElement.Elements("COSTCN").First().Value));
                
                int value;
                if (!(table2.TryGetValue(key, out value)))
                {
                    table2.Add(key, modsbjp);
                }
                else
                {
                    table2[key] += modsbjp;
                }
            }

            foreach (var item1 in table1)
            {
                var key = item1.Key;
                var value1 = item1.Value;
                int value2;

                // A key missing from B, or with another total, makes the modules differ.
                if (!table2.TryGetValue(key, out value2) || (value1 != value2))
                {
                    return false;
                }
            }

            // Every key of A is in B, so equal counts mean B has no key of its own.
            return table1.Count == table2.Count;
        }
    }
}
