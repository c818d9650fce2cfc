/*
 * XmlSerializer mapping for the root of movie.nfo, with public fields named after the lowercase
 * elements. Numbers such as rating and runtime are kept as strings, and elements that are not
 * declared, like thumb, are skipped.
 */
using System.Xml.Serialization;

namespace ReaderXBMC
{
    /// <summary>
    /// Élément racine &lt;movie&gt; du fichier movie.nfo de XBMC
    /// </summary>
    public class movie
    {
        public string title;

        public string originaltitle;

        public string sorttitle;

        public string rating;

        public string year;

        public string runtime;

        public string mpaa;

        public string plot;

        /// <summary>
        /// [XmlElement] collects each repeated &lt;genre&gt; directly under &lt;movie&gt; into the
        /// array, with no wrapper element.
        /// </summary>
        [XmlElement("genre")]
        public string[] genre;

        [XmlElement("country")]
        public string[] country;

        [XmlElement("studio")]
        public string[] studio;

        [XmlElement("director")]
        public string[] director;

        /// <summary>
        /// Each &lt;actor&gt; gives one movieActor, read from its name and role children.
        /// </summary>
        [XmlElement("actor")]
        public movieActor[] actor;
    }

    /// <summary>
    /// Élément &lt;actor&gt; du fichier movie.nfo
    /// </summary>
    public class movieActor
    {
        public string name;

        public string role;
    }
}
