using System;

namespace Chatter.Plugins.Client
{
    /// <summary>
    /// Attribute definition to describe a plugin, which must 
    /// be applied to all plugins.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class PluginAttribute : Attribute
    {
        #region CTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginAttribute"/> class.
        /// </summary>
        /// <param name="friendlyName">The friendly name.</param>
        public PluginAttribute(string friendlyName)
        {
            // Null or empty names fall back to a placeholder so the user always sees some name.
            FriendlyName = string.IsNullOrEmpty(friendlyName) ? "(name not set)" : friendlyName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the plugin which is displayed to the user.
        /// </summary>
        public string FriendlyName { get; private set; }

        #endregion
    }
}
