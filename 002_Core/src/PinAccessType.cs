namespace Core
{
    /// <summary>
    /// Create asks for a new PIN, Confirm for its repeat, Enter unlocks with the stored one.
    /// </summary>
    public enum PinAccessType
    {
        Create,
        Confirm,
        Enter
    }
}
