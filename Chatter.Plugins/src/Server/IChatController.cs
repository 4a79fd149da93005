using Chatter.Plugins.Events;
using System;

namespace Chatter.Plugins.Server
{
    /// <summary>
    /// Interface for the chat server, used by a plugin to perform general chat
    /// operations and control the state of the client.
    /// </summary>
    public interface IChatController
    {
        #region Properties

        /// <summary>
        /// Gets the active channel.
        /// </summary>
        string ActiveChannel { get; }

        /// <summary>
        /// Gets the name of the application on startup, this is usefull for example if 
        /// the title of the window needs to reset it to the Application name.
        /// </summary>
        string ApplicationName { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is connected to the server.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is connected; otherwise, <c>false</c>.
        /// </value>
        bool IsConnected { get; }

        /// <summary>
        /// Gets the current nickname.
        /// </summary>
        string Nickname { get; }

        /// <summary>
        /// Gets the client's program version.
        /// </summary>
        Version Version { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Joins the specified channel; As well as selecting the joined channel as the active one.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        void Join(string channelName);

        /// <summary>
        /// Sends a request for this instance to leave the specified channel.
        /// </summary>
        /// <param name="channelName">Name of the channel.</param>
        void Leave(string channelName);

        /// <summary>
        /// Sends a message to the specified user/channel.
        /// </summary>
        /// <param name="recipient">The recipient of the message.</param>
        /// <param name="messageType">Type of the message.</param>
        /// <param name="messageText">The message text.</param>
        void Message(string recipient, MessageType messageType, string messageText);

        /// <summary>
        ///  Requests user input from the client.
        /// </summary>
        /// <param name="queryMessage">Message text to show to the user.</param>
        /// <param name="queryTitle">Dialog title to show to the user.</param>
        /// <param name="userResponse">String containing the user's response to the query.</param> 
        bool QueryUser(string queryMessage, string queryTitle, out string userResponse);

        #endregion
    }
}
