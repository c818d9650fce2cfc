/*
 * Turns the nfo XML files and image files found beside a media item into Movie, Serie, Season and
 * Episode entities for the host editor, through the ReaderView overrides. The movie, series and
 * episode readers deserialise the matching nfo with XmlSerializer into a generated type, copy its
 * fields into the entity, then add images found under fixed file names in the item's folder,
 * returning null when no nfo is read. ReadSeason reads no nfo and works the season number out of
 * the folder name. ReadMovie and ReadSerie share ReadActor to attach each actor's thumbnail. The
 * constructor loads or creates the configuration and sets the tracer level before any read, and
 * every public read logs a failure and rethrows it.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using MetaVideoEditorEvolved.AddIn.Entity;
using MetaVideoEditorEvolved.AddIn.AddInViews;
using MetaVideoEditorEvolved.Helper;

namespace ReaderXBMC
{
    /// <summary>
    /// The AddIn attribute gives the System.AddIn pipeline the name, version and description it
    /// uses to discover and activate this reader as a ReaderView implementation.
    /// </summary>
    [AddIn("XBMC Reader", Version = "1.0.0.0", Description = "XBMC Reader", Publisher = "Alex Martin")]

    public class XBMC : ReaderView
    {
        /// <summary>
        /// These fixed names are resolved against the media folder, so a file is only picked up
        /// when its name matches exactly, such as movie.nfo beside the movie.
        /// </summary>
        private const string MovieFileName = "movie.nfo";
        private const string MoviePosterFileName = "movie.tbn";
        private const string FanArtFileName = "fanart.jpg";
        private const string ExtraFanArtDirectory = "extrafanart";
        private const string SeriePoster = "folder.jpg";
        private const string SerieFileName = "tvshow.nfo";
        private const string EpisodePoster = "episode.tbn";
        private const string EpisodeFileName = "episode.nfo";
        /// <summary>
        /// The $$ marker is replaced in ReadSeason by the season number padded to two digits, so
        /// season 3 becomes season03.tbn.
        /// </summary>
        private const string SeasonPoster = "season$$.tbn";
        private const string ActorFileName = "folder.jpg";
        private const string BannerFileName = "banner.jpg";

        /// <summary>
        /// Loaded once in the constructor and handed to the options dialog; it also supplies the
        /// trace level.
        /// </summary>
        private ConfigurationAddIn configurationAddIn;

        #region Constructor

        /// <summary>
        /// Constructeur
        /// </summary>
        public XBMC()
        {
            // Reads the stored add-in configuration; a null result means none exists yet.
            this.configurationAddIn = ConfigurationManager.Deserialize();

            if (this.configurationAddIn == null)
            {
                // Default configuration: extra fan art enabled and tracing limited to errors.
                this.configurationAddIn = new ConfigurationAddIn
                {
                    UseExtraFanArt = true,
                    TraceLevel = TracerLevel.Error.ToString()
                };

                // Persisting the defaults means the next construction finds a configuration
                // instead of rebuilding one.
                ConfigurationManager.Serialize(this.configurationAddIn);
            }

            // An empty stored level falls back to Error; otherwise the stored text has to be a
            // TracerLevel member name, since Enum.Parse matches it by name.
            Tracer.TracerInstance.Level = string.IsNullOrEmpty(this.configurationAddIn.TraceLevel) ? TracerLevel.Error : (TracerLevel)Enum.Parse(typeof(TracerLevel), this.configurationAddIn.TraceLevel);
            // All trace output from this reader goes under this name, set before any Read method
            // can log.
            Tracer.TracerInstance.FileName = "XbmcReader";
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Représente si la vue supporte le bouton option
        /// </summary>
        /// <returns>True if supported, sinon False</returns>
        public override bool HasOption()
        {
            // Always true, so the host offers the options button for this reader.
            return true;
        }

        /// <summary>
        /// Lance la boite de dialogue option
        /// </summary>
        public override void ShowOption()
        {
            // The dialog receives the configuration object this reader holds, so it works on the
            // same settings loaded in the constructor.
            Option option = new Option(this.configurationAddIn);
            option.ShowDialog();
        }

        /// <summary>
        /// Lis les informations du media
        /// </summary>
        /// <param name="mediaLocation">Emplacement du Media</param>
        /// <returns>Les informations de l'élément</returns>
        public override Movie ReadMovie(string mediaLocation)
        {
            try
            {
                Tracer.TracerInstance.TraceInformation("XBMC Reader : Begin Read the media " + mediaLocation);

                movie result = null;
                // The nfo is looked for inside mediaLocation treated as a folder, for example
                // D:\Films\Alien\movie.nfo.
                string metaFileName = Path.Combine(mediaLocation, MovieFileName);

                if (File.Exists(metaFileName))
                {
                    using (StreamReader sr = new StreamReader(metaFileName))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(movie));
                        // DTD declarations in the nfo are skipped instead of rejected, and with no
                        // resolver nothing outside the file is loaded while parsing.
                        result = serializer.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })) as movie;
                    }
                }

                // A missing nfo leaves result null, so the method returns null rather than an
                // empty Movie.
                if (result != null)
                {
                    Movie movie = new Movie();

                    // Each list field is copied into a new list, and an absent element becomes an
                    // empty list, so callers never receive null collections.
                    movie.Countries = result.country == null ? new List<string>() : new List<string>(result.country);
                    // Only the first run of digits counts: a runtime of "120 min" gives 120
                    // minutes.
                    movie.Duration = string.IsNullOrEmpty(result.runtime) ? 0 : int.Parse(Regex.Match(result.runtime, @"\d+").Value);
                    movie.Genres = result.genre == null ? new List<string>() : new List<string>(result.genre);
                    movie.MPAARating = result.mpaa;
                    movie.OriginalTitle = result.originaltitle;
                    movie.Overview = result.plot;
                    // Invariant culture keeps the dot as decimal separator whatever the machine
                    // locale, so "7.5" reads as 7.5.
                    movie.Rating = string.IsNullOrEmpty(result.rating) ? 0 : float.Parse(result.rating, CultureInfo.InvariantCulture);
                    movie.SortTitle = result.sorttitle;
                    movie.Studios = result.studio == null ? new List<string>() : new List<string>(result.studio);
                    movie.Title = result.title;
                    // An empty or missing year becomes 0; other text is parsed as an integer.
                    movie.Year = string.IsNullOrEmpty(result.year) ? 0 : int.Parse(result.year);
                    movie.Posters = new List<Uri>();

                    DirectoryInfo diMovie = new DirectoryInfo(mediaLocation);

                    // When mediaLocation is the video file itself, images and trailers are
                    // searched in its folder.
                    if (File.Exists(mediaLocation))
                    {
                        diMovie = diMovie.Parent;
                    }

                    if (File.Exists(Path.Combine(diMovie.FullName, MoviePosterFileName)))
                    {
                        movie.Posters.Add(new Uri(Path.Combine(diMovie.FullName, MoviePosterFileName)));
                    }

                    movie.Trailers = new List<Trailer>();

                    // Any file whose name begins with movie-trailer, such as movie-trailer.mp4,
                    // becomes a trailer.
                    foreach (FileInfo fiMovieTrailer in diMovie.GetFiles("movie-trailer*"))
                    {
                        movie.Trailers.Add(new Trailer { DefaultPath = new Uri(fiMovieTrailer.FullName) });
                    }

                    movie.Backdrops = new List<Uri>();

                    // The main fanart.jpg is added before the extra fan art, so when present it is
                    // the first backdrop.
                    if (File.Exists(Path.Combine(diMovie.FullName, FanArtFileName)))
                    {
                        movie.Backdrops.Add(new Uri(Path.Combine(diMovie.FullName, FanArtFileName)));
                    }

                    if (Directory.Exists(Path.Combine(diMovie.FullName, ExtraFanArtDirectory)))
                    {
                        // Only files in the extrafanart subfolder whose names start with fanart
                        // are taken, such as fanart1.jpg.
                        foreach (FileInfo fiMovieExtraFanArt in new DirectoryInfo(Path.Combine(diMovie.FullName, ExtraFanArtDirectory)).GetFiles("fanart*"))
                        {
                            movie.Backdrops.Add(new Uri(fiMovieExtraFanArt.FullName));
                        }
                    }

                    movie.CastMembers = new List<CastMember>();

                    if (result.actor != null)
                    {
                        foreach (movieActor actor in result.actor)
                        {
                            // The picture comes from ReadActor and stays null when no thumbnail
                            // file exists for that actor.
                            movie.CastMembers.Add(new CastMember
                            {
                                FullName = actor.name,
                                Role = actor.role,
                                Activity = "Actor",

                                Picture = this.ReadActor(mediaLocation, actor.name)
                            });
                        }
                    }

                    if (result.director != null)
                    {
                        foreach (string director in result.director)
                        {
                            // Directors are stored as cast members too, with no role and no
                            // picture.
                            movie.CastMembers.Add(new CastMember
                            {
                                FullName = director,
                                Activity = "Director",
                            });
                        }
                    }

                    Tracer.TracerInstance.TraceInformation("XBMC Reader : End Read the media " + mediaLocation);

                    return movie;
                }
                else
                {
                    // Null signals that no nfo metadata exists for this location.
                    return null;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged with the location and then rethrown unchanged, so the
                // caller still sees the original exception and stack.
                Tracer.TracerInstance.TraceError(string.Format("Exception is occured for {0} : {1}", mediaLocation, ex.Message), ex);
                throw;
            }
        }

        /// <summary>
        /// Lis les informations du media
        /// </summary>
        /// <param name="mediaLocation">Emplacement du Media</param>
        /// <returns>Les informations de l'élément</returns>
        public override Serie ReadSerie(string mediaLocation)
        {
            try
            {
                tvshow result = null;
                // The series nfo is tvshow.nfo inside the series folder.
                string metaFileName = Path.Combine(mediaLocation, SerieFileName);

                if (File.Exists(metaFileName))
                {
                    using (StreamReader sr = new StreamReader(metaFileName))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(tvshow));
                        // Parsed with the same reader settings as the movie nfo.
                        result = serializer.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })) as tvshow;
                    }
                }

                // Without a readable tvshow.nfo the series yields null.
                if (result != null)
                {
                    Serie serie = new Serie();

                    serie.Genres = result.genre == null ? new List<string>() : new List<string>(result.genre);
                    // The id is copied as it appears in the nfo.
                    serie.Id = result.id;
                    serie.Name = result.title;
                    serie.Overview = result.plot;
                    // Parsed with invariant culture, as for movies.
                    serie.Rating = string.IsNullOrEmpty(result.rating) ? 0 : float.Parse(result.rating, CultureInfo.InvariantCulture);
                    serie.Studios = result.studio == null ? new List<string>() : new List<string>(result.studio);
                    serie.Year = string.IsNullOrEmpty(result.year) ? 0 : int.Parse(result.year);
                    serie.Posters = new List<Uri>();

                    DirectoryInfo diSerie = new DirectoryInfo(mediaLocation);

                    // A file location is reduced to its folder before looking for series images.
                    if (File.Exists(mediaLocation))
                    {
                        diSerie = diSerie.Parent;
                    }

                    // The series poster is folder.jpg in the series folder.
                    if (File.Exists(Path.Combine(diSerie.FullName, SeriePoster)))
                    {
                        serie.Posters.Add(new Uri(Path.Combine(diSerie.FullName, SeriePoster)));
                    }

                    serie.Backdrops = new List<Uri>();

                    if (File.Exists(Path.Combine(diSerie.FullName, FanArtFileName)))
                    {
                        serie.Backdrops.Add(new Uri(Path.Combine(diSerie.FullName, FanArtFileName)));
                    }

                    // Extra backdrops follow the same extrafanart and fanart* rule as movies.
                    if (Directory.Exists(Path.Combine(diSerie.FullName, ExtraFanArtDirectory)))
                    {
                        foreach (FileInfo fiSerieExtraFanArt in new DirectoryInfo(Path.Combine(diSerie.FullName, ExtraFanArtDirectory)).GetFiles("fanart*"))
                        {
                            serie.Backdrops.Add(new Uri(fiSerieExtraFanArt.FullName));
                        }
                    }

                    serie.CastMembers = new List<CastMember>();

                    // Actors get their thumbnails through ReadActor from the .actor subfolder of
                    // mediaLocation.
                    if (result.actor != null)
                    {
                        foreach (tvshowActor actor in result.actor)
                        {
                            serie.CastMembers.Add(new CastMember
                            {
                                FullName = actor.name,
                                Activity = "Actor",
                                Role = actor.role,

                                Picture = this.ReadActor(mediaLocation, actor.name)
                            });
                        }
                    }

                    // Directors are added after the actors, without role or picture.
                    if (result.director != null)
                    {
                        foreach (string director in result.director)
                        {
                            serie.CastMembers.Add(new CastMember
                            {
                                FullName = director,
                                Activity = "Director",
                            });
                        }
                    }

                    // The banner image is the only graphical this reader supplies.
                    serie.Graphicals = new List<Uri>();

                    if (File.Exists(Path.Combine(diSerie.FullName, BannerFileName)))
                    {
                        serie.Graphicals.Add(new Uri(Path.Combine(diSerie.FullName, BannerFileName)));
                    }

                    return serie;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Logged with the location and rethrown for the caller.
                Tracer.TracerInstance.TraceError(string.Format("Exception in XBMC ReadSerie mediaLocation={0}", mediaLocation), ex);
                throw;
            }
        }

        /// <summary>
        /// Lis les informations du media
        /// </summary>
        /// <param name="mediaLocation">Emplacement du Media</param>
        /// <returns>Les informations de l'élément</returns>
        public override Season ReadSeason(string mediaLocation)
        {
            try
            {
                DirectoryInfo diSeason = new DirectoryInfo(mediaLocation);

                // A file location is reduced to its folder, whose name carries the season number.
                if (File.Exists(mediaLocation))
                {
                    diSeason = diSeason.Parent;
                }

                // "Season 3", "Season3" ; sans numéro ("Specials") : la saison 0
                string result = Regex.Match(diSeason.Name, @"\d+").Value.PadLeft(1, '0');

                // The number is parsed from the digits found in the folder name, so "Season 12"
                // gives 12.
                Season season = new Season
                {
                    Images = new List<Uri>(),
                    Number = int.Parse(result)
                };

                // Season posters sit in the parent series folder, not the season folder: folder
                // "Season 3" gives result "3" and looks for season03.tbn one level up.
                if (File.Exists(Path.Combine(diSeason.Parent.FullName, SeasonPoster.Replace("$$", result.PadLeft(2, '0')))))
                {
                    season.Images.Add(new Uri(Path.Combine(diSeason.Parent.FullName, SeasonPoster.Replace("$$", result.PadLeft(2, '0')))));
                }

                return season;
            }
            catch (Exception ex)
            {
                // Logged with the location and rethrown.
                Tracer.TracerInstance.TraceError(string.Format("Exception XBMC ReadSeason mediaLocation={0}", mediaLocation), ex);
                throw;
            }
        }

        /// <summary>
        /// Lis les informations du media
        /// </summary>
        /// <param name="mediaLocation">Emplacement du Media</param>
        /// <returns>Les informations de l'élément</returns>
        public override Episode ReadEpisode(string mediaLocation)
        {
            try
            {
                episodedetails result = null;

                FileInfo fiVideo = new FileInfo(mediaLocation);
                // The episode nfo shares the video's base name in the same folder, so S01E02.mkv
                // is paired with S01E02.nfo.
                string metaFileName = Path.Combine(fiVideo.DirectoryName, fiVideo.Name.Replace(fiVideo.Extension, string.Empty) + ".nfo");

                if (File.Exists(metaFileName))
                {
                    using (StreamReader sr = new StreamReader(metaFileName))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(episodedetails));
                        result = serializer.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })) as episodedetails;
                    }
                }

                // No matching nfo means the episode yields null.
                if (result != null)
                {
                    Episode episode = new Episode();

                    episode.Name = result.title;
                    // Episode and season numbers default to 0 when the nfo leaves them empty.
                    episode.Number = string.IsNullOrEmpty(result.episode) ? 0 : int.Parse(result.episode);
                    episode.Overview = result.plot;
                    episode.Rating = string.IsNullOrEmpty(result.rating) ? 0 : float.Parse(result.rating, CultureInfo.InvariantCulture);
                    episode.SeasonNumber = string.IsNullOrEmpty(result.season) ? 0 : int.Parse(result.season);

                    // The aired value is copied as it comes from the nfo.
                    episode.FirstAired = result.aired;
                    episode.Directors = new List<string>();

                    if (result.director != null)
                    {
                        foreach (string director in result.director)
                        {
                            episode.Directors.Add(director);
                        }
                    }

                    episode.GuestStars = new List<string>();

                    if (result.actor != null)
                    {
                        // Only actor names are kept as guest stars; their roles are dropped.
                        foreach (episodedetailsActor actor in result.actor)
                        {
                            episode.GuestStars.Add(actor.name);
                        }
                    }

                    // Writers are not read from the nfo and always come back as an empty list.
                    episode.Writers = new List<string>();
                    episode.Images = new List<Uri>();

                    DirectoryInfo diEpisode = new DirectoryInfo(mediaLocation);

                    // A file location is reduced to its folder, the same one that holds the video.
                    if (File.Exists(mediaLocation))
                    {
                        diEpisode = diEpisode.Parent;
                    }

                    // The episode thumbnail shares the video's base name with a .tbn extension, so
                    // S01E02.mkv is paired with S01E02.tbn.
                    if (File.Exists(Path.Combine(diEpisode.FullName, fiVideo.Name.Replace(fiVideo.Extension, string.Empty) + ".tbn")))
                    {
                        episode.Images.Add(new Uri(Path.Combine(diEpisode.FullName, fiVideo.Name.Replace(fiVideo.Extension, string.Empty) + ".tbn")));
                    }

                    return episode;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // Logged with the location and rethrown.
                Tracer.TracerInstance.TraceError(string.Format("Exception XBMC ReadEpisode mediaLocation={0}", mediaLocation), ex);
                throw;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Looks for a thumbnail in the .actor subfolder of the media folder, named after the actor
        /// with spaces turned into underscores: "First Last" maps to .actor\First_Last.tbn. Returns
        /// its Uri, or null when that file does not exist.
        /// </summary>
        private Uri ReadActor(string mediaLocation, string actorName)
        {
            DirectoryInfo diMedia = new DirectoryInfo(mediaLocation);

            // When mediaLocation is a file, the .actor folder is looked for beside it.
            if (File.Exists(mediaLocation))
            {
                diMedia = diMedia.Parent;
            }

            if (File.Exists(Path.Combine(diMedia.FullName, ".actor", actorName.Replace(' ', '_') + ".tbn")))
            {
                return new Uri(Path.Combine(diMedia.FullName, ".actor", actorName.Replace(' ', '_') + ".tbn"));
            }
            else
            {
                return null;
            }
        }

        #endregion
    }
}
