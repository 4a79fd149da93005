/*
 * Carries one join, leave, kick or quit notice for the Entry event: the kind of entry, the
 * nickname involved and the channel, all fixed once at construction.
 */
using System;

namespace Chatter.Plugins.Events
{
    public class EntryEventArgs : EventArgs
    {
        #region CTOR

        /// <summary>
        /// Values are stored as given, with no check for null or empty nickname or channel.
        /// </summary>
        public EntryEventArgs(EntryType entryType, string nickname, string channel)
        {
            this.EntryType = entryType;
            Nickname = nickname;
            Channel = channel;
        }

        #endregion

        #region Properties

        public string Channel { get; private set; }
        public EntryType EntryType { get; private set; }
        public string Nickname { get; private set; }

        #endregion
    }
}
