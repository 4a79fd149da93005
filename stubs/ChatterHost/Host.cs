// Stand-in for the chat client that loads plugins: it loads them, hands them its interfaces and
// turns typed lines into the chat events a client would raise. It holds no chat connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Chatter.Plugins;
using Chatter.Plugins.Client;
using Chatter.Plugins.Events;
using Chatter.Plugins.Server;

namespace ChatterHost
{
    public class Host : IPluginServer, IChatController, IChatEvents
    {
        #region CTOR

        public Host(ISettings settings, string nickname, TextReader input, TextWriter output)
        {
            this.settings = settings;
            Nickname = nickname;
            this.input = input;
            this.output = output;
        }

        #endregion

        #region Properties

        public string ActiveChannel { get; private set; }
        public string ApplicationName { get { return "Chatter"; } }
        public bool IsConnected { get { return true; } }
        public string Nickname { get; private set; }
        public Version Version { get { return typeof(Host).Assembly.GetName().Version; } }

        #endregion

        #region Events

        public event EventHandler<EntryEventArgs> Entry;
        public event EventHandler<MessageEventArgs> Message;

        public void OnEntry(EntryEventArgs e)
        {
            output.WriteLine("* " + e.Nickname + " " + e.EntryType + " " + e.Channel);
            if (Entry != null)
                Entry(this, e);
        }

        public void OnMessage(MessageEventArgs e)
        {
            output.WriteLine(e.Recipient + (e.MessageType == MessageType.Action ? " * " + e.Sender + " " : " <" + e.Sender + "> ") + e.Message);
            if (Message != null)
                Message(this, e);
        }

        #endregion

        #region Plugins

        public object GetInterface(Type type)
        {
            if (type == typeof(IChatController) || type == typeof(IChatEvents))
                return this;
            return type == typeof(ISettings) ? settings : null;
        }

        public void LoadPlugins()
        {
            foreach (string file in Directory.GetFiles(settings.PluginDirectory, "*.dll"))
            {
                foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                {
                    if (!typeof(IPlugin).IsAssignableFrom(type) || !type.IsDefined(typeof(PluginAttribute), false))
                        continue;
                    IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                    output.WriteLine("Plugin: " + FriendlyName(plugin));
                    plugin.StartPlugin(this);
                    plugins.Add(plugin);
                    if (plugin is IPluginMenu)
                    {
                        MenuItem menu = new MenuItem(FriendlyName(plugin));
                        ((IPluginMenu)plugin).ShowMenu(menu);
                        foreach (MenuItem item in menu.MenuItems)
                            menuItems.Add(item);
                    }
                }
            }
        }

        public void StopPlugins()
        {
            foreach (IPlugin plugin in plugins)
                plugin.StopPlugin();
        }

        private static string FriendlyName(IPlugin plugin)
        {
            return ((PluginAttribute)Attribute.GetCustomAttribute(plugin.GetType(), typeof(PluginAttribute))).FriendlyName;
        }

        #endregion

        #region Chat

        public void Join(string channelName)
        {
            ActiveChannel = channelName;
            OnEntry(new EntryEventArgs(EntryType.Join, Nickname, channelName));
        }

        public void Leave(string channelName)
        {
            OnEntry(new EntryEventArgs(EntryType.Leave, Nickname, channelName));
            if (channelName == ActiveChannel)
                ActiveChannel = null;
        }

        void IChatController.Message(string recipient, MessageType messageType, string messageText)
        {
            OnMessage(new MessageEventArgs(Nickname, recipient, messageText, messageType, MessageFlags.Sent));
        }

        public bool QueryUser(string queryMessage, string queryTitle, out string userResponse)
        {
            output.WriteLine(queryTitle + ": " + queryMessage);
            userResponse = input.ReadLine();
            return userResponse != null;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Reads typed lines until /quit or the end of the input.
        /// </summary>
        public void Run()
        {
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "/quit")
                Execute(line);
        }

        private void Execute(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : "";
            int entry = words.Length == 3 ? Array.IndexOf(new[] { "join", "leave", "kick", "quit" }, words[1]) : -1;

            if (!command.StartsWith("/"))
            {
                if (InChannel())
                    ((IChatController)this).Message(ActiveChannel, MessageType.Message, line);
            }
            else if (command == "/join" && words.Length == 2)
                Join(words[1]);
            else if (command == "/leave" && words.Length == 2)
                Leave(words[1]);
            else if (command == "/from" && words.Length == 3)
            {
                if (InChannel())
                    OnMessage(new MessageEventArgs(words[1], ActiveChannel, words[2], MessageType.Message, MessageFlags.None));
            }
            else if (command == "/entry" && entry >= 0)
            {
                if (InChannel())
                    OnEntry(new EntryEventArgs((EntryType)entry, words[2], ActiveChannel));
            }
            else if (command == "/menu")
            {
                int index = Choose(words, menuItems.ConvertAll(item => item.Text));
                if (index >= 0)
                    menuItems[index].PerformClick();
            }
            else if (command == "/options")
            {
                List<IPlugin> withOptions = plugins.FindAll(plugin => plugin is IPluginOptions);
                int index = Choose(words, withOptions.ConvertAll(FriendlyName));
                if (index >= 0)
                    ((IPluginOptions)withOptions[index]).ShowOptions(null);
            }
            else
                output.WriteLine("Unknown command: " + line + " (try /join #channel, /leave #channel, /from NICK TEXT, /entry join|leave|kick|quit NICK, /menu, /options, /quit)");
        }

        private bool InChannel()
        {
            if (ActiveChannel == null)
                output.WriteLine("No active channel: /join #channel first.");
            return ActiveChannel != null;
        }

        /// <summary>
        /// Lists the names numbered when no number is given; otherwise returns the chosen index, or
        /// -1 after saying the number is not on the list.
        /// </summary>
        private int Choose(string[] words, List<string> names)
        {
            int number;
            if (words.Length == 1)
            {
                for (int i = 0; i < names.Count; i++)
                    output.WriteLine((i + 1) + ". " + names[i]);
            }
            else if (int.TryParse(words[1], out number) && number >= 1 && number <= names.Count)
                return number - 1;
            else
                output.WriteLine(words[1] + " is not a number on the list.");
            return -1;
        }

        #endregion

        private readonly ISettings settings;
        private readonly TextReader input;
        private readonly TextWriter output;
        private readonly List<IPlugin> plugins = new List<IPlugin>();
        private readonly List<MenuItem> menuItems = new List<MenuItem>();
    }
}
