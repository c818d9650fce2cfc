// Stand-in for the MetaVideoEditorEvolved host: its add-in view for readers, with the members that XBMC overrides.
using MetaVideoEditorEvolved.AddIn.Entity;

namespace MetaVideoEditorEvolved.AddIn.AddInViews
{
    /// <summary>
    /// Vue de l'add-in d'un lecteur de métadonnées
    /// </summary>
    public abstract class ReaderView
    {
        public abstract bool HasOption();

        public abstract void ShowOption();

        public abstract Movie ReadMovie(string mediaLocation);

        public abstract Serie ReadSerie(string mediaLocation);

        public abstract Season ReadSeason(string mediaLocation);

        public abstract Episode ReadEpisode(string mediaLocation);
    }
}
