namespace App
{
    internal sealed class PageSlotArrayFactory
    {
        /// <summary>
        /// Negative count throws OverflowException; zero gives an empty array; slots start default.
        /// </summary>
        internal static PageSlot[] Create(int count) => new PageSlot[count];
    }
}
