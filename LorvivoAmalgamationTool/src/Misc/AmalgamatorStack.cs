/*
 * Records the elements being worked on in last-in, first-out order, each wrapped in an item that
 * holds its element. Either Push overload adds to the top. Pop and Peek read the most recent push
 * and throw InvalidOperationException when Count is zero, so callers should check Count first.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Lorvivo.AmalgamationTool.Misc
{
    /// <summary>
    /// Keeps track of XML elements as the amalgamator methodically works its way through the documents.
    /// </summary>
    internal class AmalgamatorStackItem
    {
        public AmalgamatorStackItem(XElement element)
        {
            _element = element;
        }

        public XElement Element { get { return _element; } }

        readonly XElement _element;
    }

    internal class AmalgamatorStack
    {
        public int Count { get { return _stack.Count; } }

        public void Push(AmalgamatorStackItem item)
        {
            _stack.Push(item);
        }

        public void Push(XElement element)
        {
            _stack.Push(new AmalgamatorStackItem(element));
        }

        public AmalgamatorStackItem Pop()
        {
            return _stack.Pop();
        }

        public AmalgamatorStackItem Peek()
        {
            return _stack.Peek();
        }

        readonly Stack<AmalgamatorStackItem> _stack = new Stack<AmalgamatorStackItem>();
    }
}
