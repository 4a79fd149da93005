/*
 * Appends timestamped lines about chat entries and messages to a text file. StartPlugin subscribes
 * to the entry and message events, loads saved options (or defaults to Chat.txt on the desktop)
 * and records a startup line. StopPlugin unsubscribes, records a shutdown line, saves the options
 * and closes the file. Record opens the writer only when it is needed, and CloseStream resets it
 * whenever the filename changes, so the writer is state shared by all of these methods.
 * StartPlugin must run first, because every other member uses the fields it sets.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

using Chatter.Plugins;
using Chatter.Plugins.Client;
using Chatter.Plugins.Events;
using Chatter.Plugins.Server;

namespace StandardPlugins
{
    [PluginAttribute("Chat log")]
    public class ChatLog : IPlugin, IPluginOptions
    {
        public void StartPlugin(IPluginServer server)
        {
            // make a connection to the chat events
            chatEvents = server.GetInterface<IChatEvents>();
            chatEvents.Entry += OnEntry;
            chatEvents.Message += OnMessage;

            // read chat log settings
            chatSettings = server.GetInterface<ISettings>();
            // Load can return null, for example when nothing has been saved yet, and then the
            // default path is built.
            myOptions = (LogOptions) chatSettings.Load(typeof(LogOptions));
            if (myOptions == null)
            {
                myOptions = new LogOptions();
                myOptions.Filename = Path.Combine(
                    System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.DesktopDirectory),
                    "Chat.txt");
            }

            // announce start
            chatController = server.GetInterface<IChatController>();
            Record("* " + chatController.ApplicationName + " starting up.");
        }

        public void StopPlugin()
        {
            chatEvents.Entry -= OnEntry;
            chatEvents.Message -= OnMessage;
            // This line is written after unsubscribing, so no event line can follow it, and before
            // CloseStream, which flushes it to disk.
            Record("* " + chatController.ApplicationName + " shutting down.");
            chatSettings.Save(myOptions);
            CloseStream();
        }

        public void ShowOptions(object parentForm)
        {
            const string pattern = "Text files (*.txt)|*.txt|All files (*.*)|*.*";

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.CreatePrompt = true;
            saveFileDialog.DefaultExt = "txt";
            saveFileDialog.FileName = myOptions.Filename;
            saveFileDialog.Filter = pattern;
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.ValidateNames = true;

            // Because of the "as" cast, a parentForm that is not a Form becomes null, and the
            // dialog opens without an explicit owner.
            if (saveFileDialog.ShowDialog(parentForm as Form) == DialogResult.OK)
            {
                // Without closing here, the open writer would keep appending to the old file; the
                // next Record opens the new path instead.
                CloseStream();
                myOptions.Filename = saveFileDialog.FileName;
            }
        }

        private void CloseStream()
        {
            if (streamWriter != null)
            {
                streamWriter.Flush();
                streamWriter.Close();
                streamWriter = null;
            }
        }

        protected virtual void Record(string Message)
        {
            // open the file for appending
            if (streamWriter == null)
            {
                try
                {
                    // Passing true appends to an existing file, and UTF8Encoding(false) writes no
                    // byte order mark that would otherwise land partway through that file.
                    streamWriter = new StreamWriter(myOptions.Filename,
                    true, new UTF8Encoding(false));
                }
                catch (System.Exception e) when (e is IOException || e is System.UnauthorizedAccessException)
                {
                    // If the file cannot be opened, or access to it is denied, this line is dropped
                    // and the next Record tries to open it again.
                    return;
                }
            }

            // The "g" format is the current culture's short date and time. Output stays buffered
            // until CloseStream flushes it.
            streamWriter.WriteLine(System.DateTime.Now.ToString("g") + " " + Message);
        }

        protected virtual void OnEntry(object o, EntryEventArgs e)
        {
            string verb;

            switch (e.EntryType)
            {
                case EntryType.Join: verb = "joined"; break;
                case EntryType.Leave: verb = "left"; break;
                case EntryType.Kick: verb = "been kicked from"; break;
                case EntryType.Quit: verb = "quit"; break;
                // Any other entry type is not logged.
                default: return;
            }

            Record("* " + e.Nickname + " has " + verb + " " + e.Channel + ".");
        }

        protected virtual void OnMessage(object o, MessageEventArgs e)
        {
            // Takes the first character of the enum value's name, so an undefined numeric value
            // such as 5 yields "[5] ".
            string line = "[" + e.MessageType.ToString().Substring(0, 1) + "] ";
            // Removing line breaks and NULs keeps each message on exactly one log line.
            string messageBody = e.Message.Replace("\r", "").Replace("\n", "").Replace("\0", "");

            if ((e.MessageFlags & MessageFlags.Plugin) != 0)
            {
                // The prefix goes before the type tag, giving "(Plugin) [X] ".
                line = "(Plugin) " + line;
            }

            if ((e.MessageFlags & MessageFlags.Sent) != 0)
            {
                line = line + e.Sender + " -> " + e.Recipient + ": " + messageBody;
            }
            else
            {
                line = line + e.Recipient + " <- " + e.Sender + ": " + messageBody;
            }

            Record(line);
        }

        private IChatController chatController;
        private IChatEvents chatEvents;
        private ISettings chatSettings;
        private LogOptions myOptions;
        private StreamWriter streamWriter;

        public class LogOptions
        {
            public string Filename;
        }
    }
}
