/*
 * These unit tests check StringDistance scores, the PluginAttribute placeholder name and how
 * MessageEventArgs detects a channel, all without a host.
 */
using Chatter.Plugins;
using Chatter.Plugins.Client;
using Chatter.Plugins.Events;
using Xunit;

namespace Chatter.Tests
{
    public class ChatterPluginsTests
    {
        /// <summary>
        /// "ab" and "ba" share both letters yet expect 0, which fits counting only runs of two or
        /// more characters. Equal strings, even empty ones, expect 100.
        /// </summary>
        [Theory]
        [InlineData("abc", "abc", 100)]
        [InlineData("", "", 100)]
        [InlineData("abc", "xyz", 0)]
        [InlineData("ab", "ba", 0)]
        [InlineData("abcd", "abce", 75)]
        [InlineData("abcde", "abcxcde", 83)]
        [InlineData("abaa", "abbaa", 66)]
        public void StringDistance_CountsRunsOfTwoOrMoreCharacters(string first, string second, int expected)
        {
            Assert.Equal(expected, first.StringDistance(second));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void PluginAttribute_WithoutName_ShowsPlaceholder(string name)
        {
            Assert.Equal("(name not set)", new PluginAttribute(name).FriendlyName);
        }

        /// <summary>
        /// RandomSayings relies on this rule to ignore private messages, as
        /// RandomSayingsTests.OwnAndPrivateMessages_AreIgnored shows.
        /// </summary>
        [Theory]
        [InlineData("#lobby", true)]
        [InlineData("bob", false)]
        public void IsChannelMessage_OnlyForHashRecipients(string recipient, bool expected)
        {
            Assert.Equal(expected, new MessageEventArgs("alice", recipient, "hi", MessageType.Message, MessageFlags.None).IsChannelMessage);
        }
    }
}
