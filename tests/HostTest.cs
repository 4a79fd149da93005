using System;
using System.IO;
using ChatterHost;
using StandardPlugins;

namespace Chatter.Tests
{
    /// <summary>
    /// Runs the host on typed lines with both real plugins, settings in a temporary folder and the
    /// chat log written there too.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        protected readonly StringWriter Output = new StringWriter();

        protected HostTest()
        {
            NewSettings().Save(new ChatLog.LogOptions { Filename = LogFile });
        }

        protected string LogFile
        {
            get { return Path.Combine(Folder, "chat.log"); }
        }

        protected Settings NewSettings()
        {
            return new Settings(AppDomain.CurrentDomain.BaseDirectory, Folder);
        }

        /// <summary>
        /// Starts the plugins and runs the lines; the caller stops the plugins.
        /// </summary>
        protected Host Run(params string[] lines)
        {
            Host host = new Host(NewSettings(), "tester", new StringReader(string.Join("\n", lines)), Output);
            host.LoadPlugins();
            host.Run();
            return host;
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
