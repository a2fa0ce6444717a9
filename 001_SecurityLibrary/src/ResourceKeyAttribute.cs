using System;

namespace Security.Library
{
    /// <summary>
    /// Renaming is disabled so Key stays reachable by name at runtime.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class ResourceKeyAttribute : Attribute
    {
        #region Private Fields

        private string _key;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the LocalResourceKeyAttribute class.
        /// </summary>
        /// <param name="key">The resource/key value used as the LocalResourceKey.</param>
        public ResourceKeyAttribute(string key)
        {
            // The key is stored as given, with no check for null or empty.
            _key = key;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The resource/key value. This is the LocalResourceKey.
        /// </summary>
        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        #endregion
    }
}
