/*
 * Holds five integer request-state constants, numbered 0 to 4; nothing shown here reads or assigns
 * them.
 */
namespace App
{
    internal static partial class LorbenixClient
    {
        internal struct RequestState
        {
            public const int Ready = 0;
            public const int Loading = 1;
            public const int Paging = 2;
            public const int Completed = 3;
            public const int Faulted = 4; 
        }
    };
}
