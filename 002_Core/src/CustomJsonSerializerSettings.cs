using Newtonsoft.Json;

namespace Core
{
    /// <summary>
    /// Request bodies leave out null members, so a PATCH changes only the fields it sets.
    /// </summary>
    public class CustomJsonSerializerSettings : JsonSerializerSettings
    {
        public CustomJsonSerializerSettings()
        {
            NullValueHandling = NullValueHandling.Ignore;
        }
    }
}
