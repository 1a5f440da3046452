/*
 * Gathers errors in the order they are added and tracks the most severe level seen, relying on
 * ErrorLevel's numeric order, so callers can read ErrorLevel without scanning the list.
 */
using System.Collections;
using System.Collections.Generic;
using Lorvivo.AmalgamationTool.ExtensionMethods;

namespace Lorvivo.AmalgamationTool.Errors
{
    class AmalgamationErrorCollection : IAmalgamationErrorCollection , IEnumerable<IAmalgamationError>
    {
        public void Add(IAmalgamationError error)
        {
            _errors.Add(error);

            // An empty collection reports the zero value of ErrorLevel, and each Add can only
            // raise the level, never lower it.
            if (error.ErrorLevel > _errorLevel)
                _errorLevel = error.ErrorLevel;
        }

        public ErrorLevel ErrorLevel
        {
            get { return _errorLevel; }
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _errors.GetEnumerator();
        }

        /// <summary>
        /// Both enumerators walk the underlying list directly, so adding an error during a foreach
        /// makes List throw InvalidOperationException.
        /// </summary>
        IEnumerator<IAmalgamationError> IEnumerable<IAmalgamationError>.GetEnumerator()
        {
            return _errors.GetEnumerator();
        }

        #endregion

        readonly List<IAmalgamationError> _errors = new List<IAmalgamationError>();

        private ErrorLevel _errorLevel;
    }
}
