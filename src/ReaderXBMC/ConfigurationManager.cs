using System.IO;
using System.Xml.Serialization;

namespace ReaderXBMC
{
    /// <summary>
    /// Enregistre et relit les paramètres de l'add-in, dans un fichier à côté de son assembly
    /// </summary>
    public static class ConfigurationManager
    {
        /// <summary>
        /// The tests build the same file name beside the add-in assembly, so it must change with
        /// them.
        /// </summary>
        private const string ConfigurationFileName = "ReaderXBMC.config.xml";

        #region Public Methods

        /// <summary>
        /// Enregistre les paramètres
        /// </summary>
        /// <param name="configurationAddIn">Les paramètres</param>
        public static void Serialize(ConfigurationAddIn configurationAddIn)
        {
            // An existing settings file is overwritten.
            using (StreamWriter sw = new StreamWriter(FilePath))
            {
                new XmlSerializer(typeof(ConfigurationAddIn)).Serialize(sw, configurationAddIn);
            }
        }

        /// <summary>
        /// Lis les paramètres enregistrés
        /// </summary>
        /// <returns>Les paramètres, sinon null</returns>
        public static ConfigurationAddIn Deserialize()
        {
            // Callers must handle null when nothing has been saved yet. A malformed file makes
            // XmlSerializer throw InvalidOperationException.
            if (!File.Exists(FilePath))
            {
                return null;
            }

            using (StreamReader sr = new StreamReader(FilePath))
            {
                return new XmlSerializer(typeof(ConfigurationAddIn)).Deserialize(sr) as ConfigurationAddIn;
            }
        }

        #endregion

        #region Private Properties

        private static string FilePath
        {
            // The file sits beside the add-in assembly, so that folder must be writable.
            get { return Path.Combine(Path.GetDirectoryName(typeof(ConfigurationManager).Assembly.Location), ConfigurationFileName); }
        }

        #endregion
    }
}
