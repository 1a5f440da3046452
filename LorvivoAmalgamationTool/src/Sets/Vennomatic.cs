/*
 * Splits two lists into items only in A, items only in B and matched pairs, comparing with the
 * supplied delegate or, without one, object.Equals. Matching is greedy: each A item takes the
 * first remaining B item that compares equal, and a B item pairs at most once. The result
 * properties are null until Initialise has run.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvivo.AmalgamationTool.Sets
{
    /// <summary>
    /// A set manager that emulates a venn diagram
    /// </summary>
    internal class Vennomatic<T> where T : class
    {
        private readonly List<T> _a;
        private readonly List<T> _b;
        private readonly Equality _equality;

        private List<T> _aNotB;
        private List<T> _bNotA;
        private List<UnionItem> _aAndB;

        public Vennomatic(IEnumerable<T> a, IEnumerable<T> b, Equality equality)
        {
            _a = new List<T>(a);
            _b = new List<T>(b);
            _equality = equality;
        }

        public Vennomatic(IEnumerable<T> a, IEnumerable<T> b) : this(a, b, null)
        {
        }

        /// <summary>
        /// Example with default equality: A ["p", "q", "q"] and B ["q", "r"] give the pair (q, q),
        /// A-only [p, q] and B-only [r]. Removing b from _b during enumeration works only because
        /// the loop breaks straight after. _b is consumed, so a second call sees only the B items
        /// left over.
        /// </summary>
        public void Initialise()
        {
            _aNotB = new List<T>();
            _bNotA = new List<T>();
            _aAndB = new List<UnionItem>();

            foreach (var a in _a)
            {
                bool found = false;
                foreach (var b in _b)
                {
                    if (_equality != null)
                    {
                        if (_equality(a, b))
                        {
                            _aAndB.Add(new UnionItem(a, b));
                            _b.Remove(b);
                            found = true;
                            break;
                        }
                    }
                    else
                    {
                        if (Equals(a, b))
                        {
                            _aAndB.Add(new UnionItem(a, b));
                            _b.Remove(b);
                            found = true;
                            break;
                        }
                    }
                }
                if (found == false)
                {
                    _aNotB.Add(a);
                }
            }

            // What remains in B is unmatched, even where it equals an A already paired.
            foreach (var b in _b)
            {
                _bNotA.Add(b);
            }
        }

        public List<UnionItem> AAndB => _aAndB;

        public IEnumerable<T> ANotB => _aNotB;

        public IEnumerable<T> BNotA => _bNotA;

        /// <summary>
        /// Applies the same comparison Initialise uses, for callers outside this class.
        /// </summary>
        public bool Equals(T x, T y)
        {
            if (_equality != null)
            {
                return _equality(x, y);
            }
            return object.Equals(x, y);
        }

        public class UnionItem
        {
            private readonly T _a;
            private readonly T _b;

            public UnionItem(T a, T b)
            {
                _a = a;
                _b = b;
            }

            public T A => _a;

            public T B => _b;
        }

        public delegate bool Equality(T a, T b);
    }
}
