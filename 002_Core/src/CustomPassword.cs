namespace Core
{
    /// <summary>
    /// A password entry; Text stays Entry's two-way bindable property.
    /// </summary>
    public class CustomPassword : CustomEntry
    {
        public CustomPassword()
        {
            IsPassword = true;
        }
    }
}
