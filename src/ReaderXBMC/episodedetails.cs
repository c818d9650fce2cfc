using System.Xml.Serialization;

namespace ReaderXBMC
{
    /// <summary>
    /// Élément racine &lt;episodedetails&gt; du fichier .nfo d'un épisode de XBMC
    /// </summary>
    public class episodedetails
    {
        /// <summary>
        /// Field names are the XML element names, and the class name is the root element, so
        /// renaming any of them stops the .nfo from being read.
        /// </summary>
        public string title;

        public string episode;

        public string season;

        public string plot;

        public string rating;

        public string aired;

        /// <summary>
        /// Each repeated &lt;director&gt; becomes one item, with no wrapping element.
        /// </summary>
        [XmlElement("director")]
        public string[] director;

        [XmlElement("actor")]
        public episodedetailsActor[] actor;
    }

    /// <summary>
    /// Élément &lt;actor&gt; du fichier .nfo d'un épisode
    /// </summary>
    public class episodedetailsActor
    {
        public string name;
    }
}
