namespace ReaderXBMC
{
    /// <summary>
    /// Paramètres de l'add-in
    /// </summary>
    public class ConfigurationAddIn
    {
        public bool UseExtraFanArt { get; set; }

        /// <summary>
        /// Holds a TracerLevel name as text, as the options dialog writes it.
        /// </summary>
        public string TraceLevel { get; set; }
    }
}
