using Chatter.Plugins.Server;

namespace Chatter.Plugins.Client
{
    /// <summary>
    /// The server passed to StartPlugin is the plugin's only way to reach the host interfaces.
    /// </summary>
    public interface IPlugin
    {
        void StartPlugin(IPluginServer server);
        void StopPlugin();
    }

    public interface IPluginMenu
    {
        /// <summary>
        ///  Called when the plugin should show its menu options.
        /// </summary>
        /// <param name="menuItem">Menu item to add subitems to.</param>
        void ShowMenu(object menuItem);
    }

    public interface IPluginOptions
    {
        /// <summary>
        ///  Called when the plugin should show its options.
        /// </summary>
        /// <param name="parentForm">Parent form to use as the owner.</param>
        void ShowOptions(object parentForm);
    }
}
