namespace WelvaVia
{
    using System;
    using System.Dynamic;
    using System.Threading;

    internal static class Console
    {
        public static string TimedInput(int secondsToWait)
        {
            var getInput = new AutoResetEvent(false);
            var receivedInput = new AutoResetEvent(false);
            var inputValue = "";

            // Each call starts a new reader thread that loops forever, so after a timeout that
            // thread is still blocked on ReadLine.
            var inputGrabber = new Thread(() =>
            {
                while (true)
                {
                    getInput.WaitOne();
                    inputValue = System.Console.ReadLine();
                    receivedInput.Set();
                }
            })
            {
                // Background thread, so a pending ReadLine does not keep the process alive at
                // exit.
                IsBackground = true
            };

            inputGrabber.Start();

            getInput.Set();
            // Seconds become milliseconds here, so 5 waits 5000 ms.
            var result = receivedInput.WaitOne(secondsToWait * 1000);

            if (result)
            {
                return inputValue;
            }

            throw new TimeoutException($"Input was not provided within {secondsToWait} seconds.");
        }
    }
}
