/*
 * Gives subclasses a dispose step that runs at most once: Dispose sets a flag atomically, calls
 * the subclass's OnDisposed, then raises Disposed to its subscribers.
 */
namespace WelvaVia
{
    using System;
    using System.Threading;

    internal abstract class DisposableBase : IDisposable
    {
        private int _disposedValue;

        protected abstract void OnDisposed(bool disposeManagedObjects);

        /// <summary>
        /// Handlers added or removed after disposal are ignored, since the event is never raised
        /// again.
        /// </summary>
        public event DisposableBaseDisposedEventHandler Disposed
        {
            add
            {
                if (this.IsDisposed) return;
                this.DisposedEvent += value;
            }
            remove
            {
                if (this.IsDisposed) return;
                this.DisposedEvent -= value;
            }
        }

        private event DisposableBaseDisposedEventHandler DisposedEvent;

        public bool IsDisposed => this._disposedValue == 1;

        protected void CheckForDisposed()
        {
            if (this.IsDisposed)
                throw new ObjectDisposedException(this.GetType().Name);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposeManagedObjects)
        {
            // CompareExchange sets the flag from 0 to 1 and returns the old value, so only the
            // first of repeated or concurrent calls sees 0 and runs the cleanup.
            if (Interlocked.CompareExchange(ref this._disposedValue, 1, 0) == 0)
            {
                GC.SuppressFinalize(this);

                this.OnDisposed(disposeManagedObjects);
                this.DisposedEvent?.Invoke(this);
                // Clearing the handlers drops the references to the subscribers.
                this.DisposedEvent = null;
            }
        }
    }
}
