/*
 * These tests run the host through HostTest.Run, which loads the plugins and plays typed lines.
 * They then read the file that the ChatLog plugin writes at the path saved by HostTest's
 * constructor. Each test calls StopPlugins before reading, so the shutdown line is in the log too.
 */
using System.IO;
using Chatter.Plugins;
using Chatter.Plugins.Events;
using ChatterHost;
using StandardPlugins;
using Xunit;

namespace Chatter.Tests
{
    public class ChatLogTests : HostTest
    {
        [Fact]
        public void StartAndStop_AreWrittenToTheSavedFileName()
        {
            // With no lines to run, the input ends at once, so the log should hold only the
            // startup and shutdown lines.
            Run().StopPlugins();

            string[] lines = File.ReadAllLines(LogFile);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" * Chatter starting up.", lines[0]);
            Assert.EndsWith(" * Chatter shutting down.", lines[1]);
        }

        [Fact]
        public void AFolderAsTheSavedFileName_DropsTheLinesAndTheHostGoesOn()
        {
            // Settings keeps one file per type, so this save replaces the LogOptions written by
            // HostTest's constructor. The log path now names a folder, which cannot be opened as a
            // file.
            NewSettings().Save(new ChatLog.LogOptions { Filename = Folder });

            Run("/join #test", "hello").StopPlugins();

            // The host echoes every message to Output itself, so this line shows the host kept
            // running after the log write could not be made.
            Assert.Contains("#test <tester> hello", Output.ToString());
        }

        [Fact]
        public void Entries_AreWrittenWithTheirVerbs()
        {
            Run("/join #test", "/entry join bob", "/entry leave bob", "/entry kick bob", "/entry quit bob").StopPlugins();

            string log = File.ReadAllText(LogFile);
            Assert.Contains(" * tester has joined #test.", log);
            Assert.Contains(" * bob has joined #test.", log);
            Assert.Contains(" * bob has left #test.", log);
            Assert.Contains(" * bob has been kicked from #test.", log);
            Assert.Contains(" * bob has quit #test.", log);
        }

        [Fact]
        public void Messages_AreWrittenOnOneLine_ReceivedSentAndPlugin()
        {
            Host host = Run("/join #test", "/from bob hi there", "hello bob");
            // No typed command makes a Notice or sets the Plugin flag, so the event is raised
            // directly. The expected "abc" means the log drops the CR, LF and NUL characters from
            // the text.
            host.OnMessage(new MessageEventArgs("bob", "#test", "a\r\nb\0c", MessageType.Notice, MessageFlags.Plugin));
            host.StopPlugins();

            string log = File.ReadAllText(LogFile);
            Assert.Contains(" [M] #test <- bob: hi there", log);
            Assert.Contains(" [M] tester -> #test: hello bob", log);
            Assert.Contains(" (Plugin) [N] #test <- bob: abc", log);
        }
    }
}
