// Stand-in for the chat client that loads plugins: its settings, kept as one XML file per type.
using System;
using System.IO;
using System.Xml.Serialization;

using Chatter.Plugins.Server;

namespace ChatterHost
{
    public class Settings : ISettings
    {
        #region CTOR

        public Settings(string programDirectory, string settingsDirectory)
        {
            ProgramDirectory = programDirectory;
            this.settingsDirectory = settingsDirectory;
        }

        #endregion

        #region Properties

        public string ProgramDirectory { get; private set; }
        public string PluginDirectory { get { return Path.Combine(ProgramDirectory, "plugins"); } }

        #endregion

        #region Methods

        public object Load(Type objectType)
        {
            string file = FileFor(objectType);
            if (!File.Exists(file))
                return null;
            using (StreamReader reader = new StreamReader(file))
                return new XmlSerializer(objectType).Deserialize(reader);
        }

        public void Save(object settings)
        {
            Directory.CreateDirectory(settingsDirectory);
            using (StreamWriter writer = new StreamWriter(FileFor(settings.GetType())))
                new XmlSerializer(settings.GetType()).Serialize(writer, settings);
        }

        private string FileFor(Type type)
        {
            return Path.Combine(settingsDirectory, type.FullName + ".xml");
        }

        #endregion

        private readonly string settingsDirectory;
    }
}
