using Chatter.Plugins.Server;

namespace Chatter.Plugins
{
    /// <summary>
    /// Extension methods, for convenience.
    /// </summary>
    public static class PluginExtensions
    {
        #region IPluginServer

        /// <summary>
        /// Extension method, which wraps up the <see cref="IPluginServer.GetInterface(System.Type)"/> using generics.
        /// </summary>
        public static T GetInterface<T>(this IPluginServer self)
        {
            // The cast throws InvalidCastException if the server returns an object of another
            // type; a null result stays null only when T is a reference type.
            return (T)self.GetInterface(typeof(T));
        }

        #endregion
    }
}
