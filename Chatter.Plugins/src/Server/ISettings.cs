using System;

namespace Chatter.Plugins.Server
{
    /// <summary>
    /// Interface to Program's Settings.
    /// </summary>
    public interface ISettings
    {
        #region Properties

        /// <summary>
        /// Program directory which is where the install exists.
        /// </summary>
        string ProgramDirectory { get; }

        /// <summary>
        /// Plugin directory to keep plugins.
        /// </summary>
        string PluginDirectory { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Load settings for Plugin
        /// </summary>
        /// <param name="objectType">Type used to load</param>
        /// <returns>The settings returned is the type used in the load</returns>
        object Load(Type objectType);
        /// <summary>
        /// Save takes any object; Load needs its type back to read it again.
        /// </summary>
        void Save(object settings);

        #endregion
    }
}
