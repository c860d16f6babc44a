namespace alleBex.CloudStorage
{
    /// <summary>
    /// Storage services StorageClientFactory can build a client for.
    /// </summary>
    public enum CloudStorageProvider
    {
        pCloud,
        BackBlaze
    }
}
