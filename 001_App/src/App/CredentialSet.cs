namespace App
{
    /// <summary>
    /// Five values sent together as one JSON payload (Item1 to Item5).
    /// </summary>
    internal sealed class CredentialSet<T1, T2, T3, T4, T5>
    {
        public CredentialSet(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5)
        {
            Item1 = item1;
            Item2 = item2;
            Item3 = item3;
            Item4 = item4;
            Item5 = item5;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
    }
}
