/*
 * Runs a delegate with optional retries, passes each exception to a callback, pauses after each
 * failure, and reports through a bool whether any attempt succeeded.
 */
using System;

namespace WelvaVia
{
    internal static class Delegates
    {
        public static bool TryCodeBlock<T>(Func<T> action, out T result, Action<Exception> onException = null, Action onFinally = null, int attempts = 1, int pauseOnException = 0)
        {
            // With attempts of 3 the action runs up to three times; with 0 or less the body never
            // runs and false is returned with a default result.
            for (int i = 1; i <= attempts; i++)
            {
                try
                {
                    result = action();
                    return true;
                }
                catch (Exception ex)
                {
                    onException?.Invoke(ex);
                    // The pause also follows the final failed attempt.
                    System.Threading.Thread.Sleep(pauseOnException);
                }
                finally
                {
                    // Runs after every attempt, whether it succeeded or threw.
                    onFinally?.Invoke();
                }
            }
            result = default(T);
            return false;
        }

        public static bool TryCodeBlock(Action action, Action<Exception> onException = null, Action onFinally = null, int attempts = 1, int pauseOnException = 0)
        {
            // Wrapping the action as a function that returns null lets the generic overload supply
            // the retry logic; its result is discarded.
            return TryCodeBlock(() =>
            {
                action?.Invoke();
                return (object)null;
            }, out var _, onException, onFinally, attempts, pauseOnException);
        }
    }
}
