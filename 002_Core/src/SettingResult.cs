/*
 * Reports whether a settings operation succeeded, with any errors given as string key-value pairs.
 */
using System.Collections.Generic;

namespace Core
{
    public class SettingResult
    {
        public bool IsSuccess { get; set; }
        public IEnumerable<KeyValuePair<string, string>> Errors { get; set; }
    }
}
