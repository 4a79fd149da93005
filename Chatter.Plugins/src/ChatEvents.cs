using System;
using Chatter.Plugins.Events;

namespace Chatter.Plugins
{
    #region Enumerations

    public enum EntryType
    {
        Join,
        Leave,
        Kick,
        Quit
    }

    /// <summary>
    /// Values are bits and may be combined, such as Local | Plugin.
    /// </summary>
    [Flags]
    public enum MessageFlags
    {
        /// <summary>
        /// No flags set.
        /// </summary>
        None = 0,

        /// <summary>
        /// Message is just local, user only.
        /// </summary>
        Local = 0x0001,

        /// <summary>
        /// Message is localized just to the plugin
        /// </summary>
        Plugin = 0x0002,

        /// <summary>
        /// Message was sent by this client.
        /// </summary>
        Sent = 0x0004
    }

    public enum MessageType
    {
        Message,
        Action,
        Notice,
        Internal
    }

    #endregion
}

namespace Chatter.Plugins.Server
{
    /// <summary>
    /// Interface for the chat server, used by a plugin to handle chat events 
    /// triggered from the chat client.
    /// </summary>
    public interface IChatEvents
    {
        #region Events

        /// <summary>
        /// Raised for every kind of EntryType, not only joins.
        /// </summary>
        event EventHandler<EntryEventArgs> Entry;
        event EventHandler<MessageEventArgs> Message;

        #endregion
    }
}
