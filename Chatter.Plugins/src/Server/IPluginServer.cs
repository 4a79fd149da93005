using System;

namespace Chatter.Plugins.Server
{
    /// <summary>
    /// Interface for the plugin server, used by a plugin to retrieve server interfaces.
    /// </summary>
    public interface IPluginServer
    {
        #region Methods

        /// <summary>
        ///  Returns an interface of the type specified.
        /// </summary>
        /// <param name="type">The interface's type.</param>
        /// <returns>The interface, if supported; otherwise null.</returns>
        object GetInterface(Type type);

        #endregion
    }
}
