using System.Xml.Serialization;

namespace ReaderXBMC
{
    /// <summary>
    /// Élément racine &lt;tvshow&gt; du fichier tvshow.nfo de XBMC
    /// </summary>
    public class tvshow
    {
        /// <summary>
        /// Field names and the class name must match the elements of tvshow.nfo. The id stays text,
        /// for example "73739".
        /// </summary>
        public string id;

        public string title;

        public string plot;

        public string rating;

        public string year;

        /// <summary>
        /// Each repeated element becomes one item, with no wrapping element.
        /// </summary>
        [XmlElement("genre")]
        public string[] genre;

        [XmlElement("studio")]
        public string[] studio;

        [XmlElement("director")]
        public string[] director;

        [XmlElement("actor")]
        public tvshowActor[] actor;
    }

    /// <summary>
    /// Élément &lt;actor&gt; du fichier tvshow.nfo
    /// </summary>
    public class tvshowActor
    {
        public string name;

        public string role;
    }
}
