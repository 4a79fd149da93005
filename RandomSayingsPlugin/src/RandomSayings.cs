/*
 * Keeps a saved list of sayings and lets channel users say one, add one or search them with
 * "!saying" commands, while a menu entry posts a random saying to the active channel. StartPlugin
 * gets the services, loads the saved list (or starts an empty one) and subscribes to incoming
 * messages. StopPlugin unsubscribes and saves, so added sayings are kept only when it runs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Chatter.Plugins;
using Chatter.Plugins.Client;
using Chatter.Plugins.Events;
using Chatter.Plugins.Server;

namespace RandomSayingsPlugin {
  [Plugin("Random sayings")]
  public class RandomSayings: IPlugin, IPluginMenu {
    /// <summary>
    /// Object handed to the settings Load and Save calls; Sayings must not be null, because
    /// GetWittySaying reads its Count.
    /// </summary>
    public class SayingsOptions {
      public List<string> Sayings;
    }

    private IChatController chatController;
    private IChatEvents chatEvents;
    private ISettings chatSettings;
    private SayingsOptions myOptions;

    public void StartPlugin(IPluginServer server) {
      chatEvents = server.GetInterface<IChatEvents>();
      chatController = server.GetInterface<IChatController>();
      chatSettings = server.GetInterface<ISettings>();

      myOptions = (SayingsOptions) chatSettings.Load(typeof(SayingsOptions));

      // A null result means nothing was saved yet, so an empty list stands in.
      if (myOptions == null) {
        myOptions = new SayingsOptions();
        myOptions.Sayings = new List<string>();
      }

      chatEvents.Message += OnMessage;
    }

    public void StopPlugin() {
      chatEvents.Message -= OnMessage;
      chatSettings.Save(myOptions);
    }

    public void ShowMenu(Object topMenu) {
      // Only a MenuItem gets the entry; any other object is ignored.
      MenuItem menu = topMenu as MenuItem;

      if (menu != null) {
        menu.MenuItems.Add("&Say something witty", OnWittySayingMenu);
      }
    }

    private string GetWittySaying() {
      if (myOptions.Sayings.Count > 0) {
        // Next(n) returns 0 to n-1, so with 3 sayings the index is 0, 1 or 2.
        return myOptions.Sayings[new Random().Next(myOptions.Sayings.Count)];
      }

      return null;
    }

    private string GetFormattedWittySaying() {
      string witty = GetWittySaying();

      // Null comes back only when the list is empty.
      if (witty == null) {
        return "I have no words of wisdom to give you. Type !saying help for more information.";
      }

      return "It is said, \"" + witty + "\"";
    }

    private void OnWittySayingMenu(Object o, EventArgs e) {
      string activeChannel = chatController.ActiveChannel;

      if (activeChannel != null) {
        chatController.Message(activeChannel, MessageType.Message, GetFormattedWittySaying());
      }
    }

    private void OnMessage(Object o, MessageEventArgs e) {
      // Only plain channel messages without the Sent flag are handled, so messages this client
      // sent never run commands.
      if (e.IsChannelMessage && e.MessageType == MessageType.Message && (e.MessageFlags & MessageFlags.Sent) == 0) {
        if (e.Message.StartsWith("!saying help", StringComparison.InvariantCultureIgnoreCase)) {
          chatController.Message(e.Recipient, MessageType.Message, "Commands:");
          chatController.Message(e.Recipient, MessageType.Message, "  !saying               Says something.");
          chatController.Message(e.Recipient, MessageType.Message, "  !saying add: message  Adds a new saying.");
          chatController.Message(e.Recipient, MessageType.Message, "  !saying find: message Finds a stored saying.");
        }
        else if (e.Message.StartsWith("!saying add:", StringComparison.InvariantCultureIgnoreCase)) {
          // "!saying add:  Carpe diem " stores "Carpe diem"; text that is empty after trimming is
          // dropped without a reply.
          string saying = e.Message.Substring("!saying add:".Length).Trim();

          if (saying.Length > 0) {
            myOptions.Sayings.Add(saying);

            chatController.Message(e.Recipient, MessageType.Action, "gains new wisdom, \"" + saying + "\"");
          }
        }
        else if (e.Message.StartsWith("!saying find:", StringComparison.InvariantCultureIgnoreCase)) {
          string search = e.Message.Substring("!saying find:".Length).Trim().ToLowerInvariant();
          string matchText = "I cannot recall anything similar to that.";
          // Only a score above 5 replaces the default reply, and the strict comparison keeps the
          // first saying of equal score.
          int match = 5;

          foreach (string saying in myOptions.Sayings) {
            int mymatch = search.StringDistance(saying.ToLowerInvariant());

            if (mymatch > match) {
              matchText = "Indeed. It was once said, \"" + saying + "\"";
              match = mymatch;
            }
          }

          chatController.Message(e.Recipient, MessageType.Message, matchText);
        }
        else if (e.Message.Trim().Equals("!saying", StringComparison.InvariantCultureIgnoreCase)) {
          chatController.Message(e.Recipient, MessageType.Message, GetFormattedWittySaying());
        }
      }
    }
  }
}
