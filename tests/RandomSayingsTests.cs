/*
 * These tests drive the RandomSayings plugin through the host. Commands come as "/from bob ..." so
 * that they arrive unflagged from another user. The tests then check the replies, which the host
 * echoes to Output as "#test <tester> ..." or "#test * tester ..." for actions. Each test's
 * settings folder starts empty, so no sayings are stored when a test begins.
 */
using Chatter.Plugins;
using Chatter.Plugins.Events;
using ChatterHost;
using Xunit;

namespace Chatter.Tests
{
    public class RandomSayingsTests : HostTest
    {
        [Fact]
        public void Help_ListsTheCommands()
        {
            Run("/join #test", "/from bob !saying help").StopPlugins();

            // The carriage returns are removed so that the expected text, joined with "\n",
            // matches whatever newline the platform's WriteLine uses.
            Assert.Contains("#test <tester> Commands:\n#test <tester>   !saying               Says something.\n"
                + "#test <tester>   !saying add: message  Adds a new saying.\n#test <tester>   !saying find: message Finds a stored saying.",
                Output.ToString().Replace("\r", ""));
        }

        [Fact]
        public void Saying_WithNoneStored_GivesHint_AndAfterAdd_GivesTheSaying()
        {
            // "add:" followed by only spaces trims to empty and adds nothing, so the second
            // "!saying" still gives the hint. That makes two hints in all.
            Run("/join #test", "/from bob !saying", "/from bob !saying add:  ", "/from bob !saying",
                "/from bob !saying add: Look before you leap", "/from bob !saying").StopPlugins();

            string output = Output.ToString();
            Assert.Equal(2, CountOf(output, "#test <tester> I have no words of wisdom to give you."));
            Assert.Contains("#test * tester gains new wisdom, \"Look before you leap\"", output);
            Assert.Contains("#test <tester> It is said, \"Look before you leap\"", output);
        }

        [Fact]
        public void Find_ReportsTheBestMatchAboveFive()
        {
            // "LOOK before" is upper case to show that find lowers both sides. "qqq" should score
            // no higher than 5 against either saying.
            Run("/join #test", "/from bob !saying add: Haste makes waste", "/from bob !saying add: Look before you leap",
                "/from bob !saying find: LOOK before", "/from bob !saying find: qqq").StopPlugins();

            string output = Output.ToString();
            Assert.Contains("#test <tester> Indeed. It was once said, \"Look before you leap\"", output);
            Assert.Contains("#test <tester> I cannot recall anything similar to that.", output);
        }

        [Fact]
        public void OwnAndPrivateMessages_AreIgnored()
        {
            // The typed "!saying" is sent by tester and comes back flagged Sent. The direct event
            // goes to "tester", which has no '#'. The plugin ignores both, so no hint appears.
            Host host = Run("/join #test", "!saying");
            host.OnMessage(new MessageEventArgs("bob", "tester", "!saying", MessageType.Message, MessageFlags.None));
            host.StopPlugins();

            Assert.DoesNotContain("I have no words", Output.ToString());
        }

        [Fact]
        public void Sayings_SavedAtStop_AreThereAtTheNextStart()
        {
            // The two runs build separate hosts that share this test's settings folder. The second
            // run can only find the saying in the XML file saved by the first run's StopPlugins.
            Run("/join #test", "/from bob !saying add: Look before you leap").StopPlugins();
            Run("/join #test", "/from bob !saying").StopPlugins();

            Assert.Contains("#test <tester> It is said, \"Look before you leap\"", Output.ToString());
        }

        [Fact]
        public void MenuItem_SaysSomethingInTheActiveChannel()
        {
            // A bare "/menu" lists the items with numbers starting at 1, and "/menu 1" clicks the
            // first one. With no sayings stored, the click gives the hint in the joined channel.
            Run("/join #test", "/menu", "/menu 1").StopPlugins();

            string output = Output.ToString();
            Assert.Contains("1. &Say something witty", output);
            Assert.Contains("#test <tester> I have no words of wisdom to give you.", output);
        }

        private static int CountOf(string text, string part)
        {
            // Splitting on the text gives one more piece than the number of places it occurs,
            // which are counted without overlap.
            return text.Split(new[] { part }, System.StringSplitOptions.None).Length - 1;
        }
    }
}
