/*
 * Packages one chat message for the Message event: sender, recipient, text, type and flags, all
 * set once by the constructor and read-only afterwards.
 */
using System;

namespace Chatter.Plugins.Events
{
    public class MessageEventArgs : EventArgs
    {
        #region CTOR

        public MessageEventArgs(string sender, string recipient, string message, MessageType messageType, MessageFlags messageFlags)
        {
            Sender = sender;
            Recipient = recipient;
            Message = message;
            MessageType = messageType;
            MessageFlags = messageFlags;

            // A recipient starting with '#' marks a channel, so "#help" gives true and "someuser"
            // gives false; a null recipient throws here.
            IsChannelMessage = recipient.StartsWith("#");
        }

        #endregion

        #region Properties

        public bool IsChannelMessage { get; private set; }
        public bool IsLocal { get; private set; }

        #region Nickname/Sender Properties

        public string Sender { get; private set; }

        #endregion

        #region Recipient Properties

        public string Recipient { get; private set; }

        #endregion

        public string Message { get; private set; }
        /// <summary>
        /// Flags may combine, so Local | Sent holds 0x0005.
        /// </summary>
        public MessageFlags MessageFlags { get; private set; }
        public MessageType MessageType { get; private set; }

        #endregion
    }
}
