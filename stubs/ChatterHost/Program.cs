// Stand-in for the chat client that loads plugins: starts the console host.
using System;
using System.IO;

namespace ChatterHost
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string programDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Settings settings = new Settings(programDirectory, Path.Combine(programDirectory, "settings"));
            Host host = new Host(settings, args.Length > 0 ? args[0] : Environment.UserName, Console.In, Console.Out);

            host.LoadPlugins();
            host.Run();
            host.StopPlugins();
        }
    }
}
