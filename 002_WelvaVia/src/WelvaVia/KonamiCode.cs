/*
 * Watches a form's key-up events and raises KeySequenceEntered once a set key sequence is typed in
 * order, with no more than the timeout between successive matching keys. CurrentIndex records how
 * far into the sequence the user has got. The stopwatch measures the gap since the last matching
 * key, and a stopped stopwatch means the next key is compared against the first key again.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace WelvaVia
{
    internal class KonamiCode
    {
        private int CurrentIndex { get; set; }

        private Keys[] KeySequence { get; }

        private Stopwatch Stopwatch { get; } = new Stopwatch();

        private TimeSpan Timeout { get; }

        private Form Form { get; }

        public KonamiCode(Form form, Keys[] keySequence = null, int timeout = 750)
        {
            this.Form = form;
            this.KeySequence = keySequence ?? new[]
            {
                Keys.Up, Keys.Up, Keys.Down, Keys.Down,
                Keys.Left, Keys.Right, Keys.Left, Keys.Right,
                Keys.B, Keys.A
            };
            this.Timeout = TimeSpan.FromMilliseconds(timeout);

            // KeyPreview lets the form receive key events before the focused control, so the
            // sequence is seen wherever focus is.
            this.Form.KeyPreview = true;
            this.Form.KeyUp += this.Control_KeyUp;
        }

        public event EventHandler KeySequenceEntered;

        private void Control_KeyUp(object sender, KeyEventArgs e)
        {
            // With the default 750 ms, a pause of 800 ms after a matching key stops the stopwatch,
            // and the next key is compared with the first key.
            if (this.Stopwatch.Elapsed > this.Timeout)
            {
                this.Stopwatch.Stop();
            }

            if (!this.Stopwatch.IsRunning)
            {
                this.CurrentIndex = 0;
            }

            // KeyData includes modifier flags, so a key pressed with Shift does not match the
            // plain key.
            if (e.KeyData == this.KeySequence[this.CurrentIndex])
            {
                if (++this.CurrentIndex >= this.KeySequence.Length)
                {
                    this.CurrentIndex = 0;
                    this.Stopwatch.Stop();
                    this.KeySequenceEntered?.Invoke(this.Form, EventArgs.Empty);
                }
                else
                {
                    this.Stopwatch.Restart();
                }
            }
            else if (e.KeyData != Keys.None)
            {
                // A wrong key only stops the stopwatch; it is not itself checked against the first
                // key, and the next key press starts over.
                this.Stopwatch.Stop();
            }
        }
    }
}
