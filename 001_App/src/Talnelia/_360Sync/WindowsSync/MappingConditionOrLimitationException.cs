/*
 * Serializable exception carrying only a message; ExceptionUnwrapper returns one in place of a 503
 * WebException.
 */
using System;
using System.Runtime.CompilerServices;

namespace Talnelia._360Sync.WindowsSync
{
    [Serializable()]
    sealed class MappingConditionOrLimitationException : Exception
    {
        public MappingConditionOrLimitationException(string message): base(message)
        {

        }
    }
}
