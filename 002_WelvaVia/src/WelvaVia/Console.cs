/*
 * Reads a line from standard input with a time limit by handing the blocking read to a background
 * thread and waiting a bounded time for it to finish. Two auto-reset events pass control between
 * the caller and the reader: getInput wakes the reader and receivedInput reports that a line
 * arrived. inputLock guards the flag that marks a read as already pending.
 */
namespace WelvaVia
{
    using System;
    using System.Dynamic;
    using System.Threading;

    internal static class Console
    {
        private static readonly AutoResetEvent getInput = new AutoResetEvent(false);
        private static readonly AutoResetEvent receivedInput = new AutoResetEvent(false);
        private static readonly object inputLock = new object();
        private static string inputValue = "";
        private static Thread inputGrabber;
        private static bool inputRequested;

        public static string TimedInput(int secondsToWait)
        {
            // One shared reader thread, started on the first call, loops forever, so after a
            // timeout that thread is still blocked on ReadLine and serves the next call.
            lock (inputLock)
            {
                if (inputGrabber == null)
                {
            inputGrabber = new Thread(() =>
            {
                while (true)
                {
                    getInput.WaitOne();
                    inputValue = System.Console.ReadLine();
                    receivedInput.Set();
                }
            })
            {
                IsBackground = true
            };

            inputGrabber.Start();
                }

                // After a timeout inputRequested stays true, so the next call does not signal
                // getInput again and waits for the read already in progress.
                if (!inputRequested)
                {
                    inputRequested = true;
                    getInput.Set();
                }
            }
            // The limit is given in seconds and converted to milliseconds, so 5 becomes 5000;
            // WaitOne returns false if no line arrived in that time.
            var result = receivedInput.WaitOne(secondsToWait * 1000);

            if (result)
            {
                lock (inputLock)
                {
                    inputRequested = false;
                }

                return inputValue;
            }

            // The caller gets an exception instead of a value, so a missing answer cannot be
            // confused with an empty line.
            throw new TimeoutException($"Input was not provided within {secondsToWait} seconds.");
        }
    }
}
