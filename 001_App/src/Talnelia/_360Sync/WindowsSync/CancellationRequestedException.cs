/*
 * Serializable exception type that carries only a message and adds no other state.
 */
using System;

namespace Talnelia._360Sync.WindowsSync
{
    [Serializable()]
    sealed class CancellationRequestedException : Exception
    {
        public CancellationRequestedException(string message): base(message)
        {

        }
    }
}
