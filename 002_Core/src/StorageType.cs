namespace Core
{
    /// <summary>
    /// Kinds of usage in the usage summary; the server sends them as numbers.
    /// </summary>
    public enum StorageType
    {
        Message,
        Document
    }
}
