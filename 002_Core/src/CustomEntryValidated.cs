namespace Core
{
    /// <summary>
    /// An entry of the validated forms; HasError and Padding come from CustomEntry.
    /// </summary>
    public class CustomEntryValidated : CustomEntry
    {
    }
}
