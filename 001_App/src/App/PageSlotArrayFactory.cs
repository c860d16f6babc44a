/*
 * Allocates a TaskFolder array of count null slots, and a negative count throws OverflowException.
 */
namespace App
{
    internal sealed class PageSlotArrayFactory
    {
        internal static Microsoft.Win32.TaskScheduler.TaskFolder[] Create(int count) => new Microsoft.Win32.TaskScheduler.TaskFolder[count];
    }
}
