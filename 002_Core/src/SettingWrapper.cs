/*
 * Data holder for one toggle setting: its key, display name, description and value.
 */
namespace Core
{
    public class SettingWrapper
    {
        public string key { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Value { get; set; }
    }
}
