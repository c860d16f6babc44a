namespace WelvaVia
{
    /// <summary>
    /// Raised once by DisposableBase when it has been disposed; sender is the disposed object.
    /// </summary>
    internal delegate void DisposableBaseDisposedEventHandler(object sender);
}
