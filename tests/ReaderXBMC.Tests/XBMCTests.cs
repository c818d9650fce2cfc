/*
 * xUnit tests that run the XBMC reader against a new temporary folder holding .nfo files and empty
 * image and trailer files. They check which fields and files each Read method maps. xUnit builds a
 * new instance for each test, so the constructor creates the folder, deletes the settings file
 * beside the add-in assembly and the XbmcReader.log in the base directory, and switches the
 * culture to fr-FR. Dispose restores the culture and deletes all three. The settings tests check
 * that the constructor saves defaults, that a saved level reaches the shared Tracer, and that the
 * options dialog saves only on OK.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MetaVideoEditorEvolved.AddIn.Entity;
using MetaVideoEditorEvolved.Helper;
using Xunit;

// The tests share the settings file beside the add-in and the host's tracer.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReaderXBMC.Tests
{
    public class XBMCTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ReaderXBMC.Tests." + Guid.NewGuid());
        /// <summary>
        /// Must be the same path that ConfigurationManager builds: the add-in assembly's folder
        /// plus ReaderXBMC.config.xml.
        /// </summary>
        private readonly string settingsFile = Path.Combine(Path.GetDirectoryName(typeof(XBMC).Assembly.Location), "ReaderXBMC.config.xml");
        /// <summary>
        /// Must be the tracer's file: the base directory plus FileName and ".log", where FileName
        /// is "XbmcReader" as the constructor test asserts.
        /// </summary>
        private readonly string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XbmcReader.log");
        /// <summary>
        /// Captured before the constructor switches the culture, so Dispose can put it back.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public XBMCTests()
        {
            Directory.CreateDirectory(this.folder);
            // File.Delete does nothing if the file is missing, so a first run still starts clean.
            File.Delete(this.settingsFile);
            File.Delete(this.logFile);

            // The .nfo files write ratings with a dot, whatever the culture.
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = this.culture;
            Directory.Delete(this.folder, true);
            File.Delete(this.settingsFile);
            File.Delete(this.logFile);
        }

        #region Read Methods

        [Fact]
        public void ReadMovie_ReadsNfoImagesTrailersAndCast()
        {
            this.Write("movie.nfo", "<movie><title>Alien</title><originaltitle>Alien, le 8e passager</originaltitle><sorttitle>Alien 1</sorttitle>"
                + "<rating>8.5</rating><year>1979</year><runtime>117 min</runtime><mpaa>R</mpaa><plot>Nostromo</plot><thumb>skipped</thumb>"
                + "<genre>Horror</genre><genre>SF</genre><country>USA</country><studio>Fox</studio><director>Ridley Scott</director>"
                + "<actor><name>Sigourney Weaver</name><role>Ripley</role></actor><actor><name>Tom Skerritt</name><role>Dallas</role></actor></movie>");
            // The names with a folder part make CreateEmptyFiles create extrafanart and .actor
            // first.
            this.CreateEmptyFiles("movie.tbn", "movie-trailer.mkv", "fanart.jpg", "extrafanart/fanart1.jpg", ".actor/Sigourney_Weaver.tbn");

            Movie movie = new XBMC().ReadMovie(this.folder);

            // The object arrays compare boxed values, so Rating must be the float 8.5f and Year
            // the int 1979, and "117 min" has to become Duration 117.
            Assert.Equal(new object[] { "Alien", "Alien, le 8e passager", "Alien 1", 8.5f, 1979, 117, "R", "Nostromo" }, new object[] { movie.Title, movie.OriginalTitle, movie.SortTitle, movie.Rating, movie.Year, movie.Duration, movie.MPAARating, movie.Overview });
            Assert.Equal(new[] { "Horror", "SF" }, movie.Genres);
            Assert.Equal(new[] { "USA" }, movie.Countries);
            Assert.Equal(new[] { "Fox" }, movie.Studios);
            Assert.Equal(new[] { this.Uri("movie.tbn") }, movie.Posters);
            Assert.Equal(this.Uri("movie-trailer.mkv"), movie.Trailers.Single().DefaultPath);
            // Extra fanart appears here because the settings file was deleted, so the defaults
            // apply, and UseExtraFanArt defaults to true as the constructor test shows. fanart.jpg
            // is expected before the extrafanart files.
            Assert.Equal(new[] { this.Uri("fanart.jpg"), this.Uri("extrafanart/fanart1.jpg") }, movie.Backdrops);
            // Describe joins the members with "|", and string.Join writes a null Picture as an
            // empty string. So Tom Skerritt, who has no .tbn, ends with "Actor|". The director
            // comes after the actors, with an empty role and the activity Director.
            Assert.Equal(new[] { "Sigourney Weaver|Ripley|Actor|" + this.Uri(".actor/Sigourney_Weaver.tbn"), "Tom Skerritt|Dallas|Actor|", "Ridley Scott||Director|" }, movie.CastMembers.Select(Describe));
        }

        [Fact]
        public void ReadSerie_ReadsNfoImagesBannerAndCast()
        {
            this.Write("tvshow.nfo", "<tvshow><id>73739</id><title>Lost</title><plot>Crash</plot><rating>8.3</rating><year>2004</year><genre>Drama</genre>"
                + "<studio>ABC</studio><director>J.J. Abrams</director><actor><name>Evangeline Lilly</name><role>Kate</role></actor></tvshow>");
            this.CreateEmptyFiles("folder.jpg", "fanart.jpg", "extrafanart/fanart1.jpg", "banner.jpg", ".actor/Evangeline_Lilly.tbn");

            Serie serie = new XBMC().ReadSerie(this.folder);

            Assert.Equal(new object[] { "73739", "Lost", "Crash", 8.3f, 2004 }, new object[] { serie.Id, serie.Name, serie.Overview, serie.Rating, serie.Year });
            Assert.Equal(new[] { "Drama" }, serie.Genres);
            Assert.Equal(new[] { "ABC" }, serie.Studios);
            Assert.Equal(new[] { this.Uri("folder.jpg") }, serie.Posters);
            Assert.Equal(new[] { this.Uri("fanart.jpg"), this.Uri("extrafanart/fanart1.jpg") }, serie.Backdrops);
            Assert.Equal(new[] { this.Uri("banner.jpg") }, serie.Graphicals);
            Assert.Equal(new[] { "Evangeline Lilly|Kate|Actor|" + this.Uri(".actor/Evangeline_Lilly.tbn"), "J.J. Abrams||Director|" }, serie.CastMembers.Select(Describe));
        }

        [Fact]
        public void ReadSeason_ReadsNumberAndImageOfTheSerieFolder()
        {
            // The season image sits in the serie folder, not in the season folder, and uses two
            // digits, season03, for "Season 3".
            this.CreateEmptyFiles("season03.tbn");
            Directory.CreateDirectory(Path.Combine(this.folder, "Season 3"));
            XBMC reader = new XBMC();

            Season season = reader.ReadSeason(Path.Combine(this.folder, "Season 3"));

            Assert.Equal(3, season.Number);
            Assert.Equal(new[] { this.Uri("season03.tbn") }, season.Images);
            // Neither of these folders is created: "Season3" without a space still gives 3, and
            // "Specials" gives 0.
            Assert.Equal(new[] { 3, 0 }, new[] { "Season3", "Specials" }.Select(name => reader.ReadSeason(Path.Combine(this.folder, name)).Number));
        }

        [Fact]
        public void ReadMovie_WithBrokenNfo_ThrowsAndTracesTheError()
        {
            // The unclosed root makes XmlSerializer throw InvalidOperationException, which must
            // reach the caller and also be logged at the default Error level.
            this.Write("movie.nfo", "<movie>");

            Assert.Throws<InvalidOperationException>(() => new XBMC().ReadMovie(this.folder));
            Assert.Contains("Error Exception is occured for " + this.folder + " : ", File.ReadAllText(this.logFile));
        }

        [Fact]
        public void ReadEpisode_ReadsNfoOfTheVideoAndItsImage()
        {
            // The .nfo and the .tbn share the video's base name; aired stays the string
            // "2007-02-07".
            this.Write("Lost.S03E07.nfo", "<episodedetails><title>Not in Portland</title><season>3</season><episode>7</episode><plot>Jack</plot>"
                + "<rating>8.1</rating><aired>2007-02-07</aired><director>Stephen Williams</director><actor><name>M.C. Gainey</name></actor></episodedetails>");
            this.CreateEmptyFiles("Lost.S03E07.avi", "Lost.S03E07.tbn");

            Episode episode = new XBMC().ReadEpisode(Path.Combine(this.folder, "Lost.S03E07.avi"));

            Assert.Equal(new object[] { "Not in Portland", 3, 7, "Jack", 8.1f, "2007-02-07" }, new object[] { episode.Name, episode.SeasonNumber, episode.Number, episode.Overview, episode.Rating, episode.FirstAired });
            Assert.Equal(new[] { "Stephen Williams" }, episode.Directors);
            // The episode's actors become GuestStars.
            Assert.Equal(new[] { "M.C. Gainey" }, episode.GuestStars);
            Assert.Equal(new[] { this.Uri("Lost.S03E07.tbn") }, episode.Images);
        }

        [Fact]
        public void Read_WithoutNfo_ReturnsNull()
        {
            // The video exists but has no .nfo, and the folder has neither movie.nfo nor
            // tvshow.nfo.
            this.CreateEmptyFiles("Lost.S03E08.avi");
            XBMC reader = new XBMC();

            Assert.Null(reader.ReadMovie(this.folder));
            Assert.Null(reader.ReadSerie(this.folder));
            Assert.Null(reader.ReadEpisode(Path.Combine(this.folder, "Lost.S03E08.avi")));
        }

        #endregion

        #region Settings

        [Fact]
        public void Constructor_WithoutSettings_SavesDefaultsAndTracesErrors()
        {
            // Constructing the reader alone is what writes the settings file.
            new XBMC();

            ConfigurationAddIn saved = ConfigurationManager.Deserialize();
            Assert.True(saved.UseExtraFanArt);
            Assert.Equal("Error", saved.TraceLevel);
            Assert.Equal(TracerLevel.Error, Tracer.TracerInstance.Level);
            Assert.Equal("XbmcReader", Tracer.TracerInstance.FileName);
        }

        [Fact]
        public void Constructor_WithSavedSettings_SetsTheTracerLevel()
        {
            ConfigurationManager.Serialize(new ConfigurationAddIn { UseExtraFanArt = true, TraceLevel = "Information" });

            // The folder has no movie.nfo, but the read still logs its Information line at the
            // start, since the saved level allows it.
            new XBMC().ReadMovie(this.folder);

            Assert.Equal(TracerLevel.Information, Tracer.TracerInstance.Level);
            Assert.Contains("Information XBMC Reader : Begin Read the media " + this.folder, File.ReadAllText(this.logFile));
        }

        [Fact]
        public void ShowOption_OK_SavesTheChoices()
        {
            XBMC reader = new XBMC();

            Assert.True(reader.HasOption());
            ShowOptionAndAnswer(reader, false, "Information", "buttonOK");

            ConfigurationAddIn saved = ConfigurationManager.Deserialize();
            Assert.False(saved.UseExtraFanArt);
            Assert.Equal("Information", saved.TraceLevel);
        }

        [Fact]
        public void ShowOption_Cancel_SavesNothing()
        {
            XBMC reader = new XBMC();
            // The constructor has just saved the defaults, so the file is deleted to tell whether
            // Cancel writes one.
            File.Delete(this.settingsFile);

            ShowOptionAndAnswer(reader, false, "Information", "buttonCancel");

            Assert.Null(ConfigurationManager.Deserialize());
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Flattens a cast member to one comparable string, for example "Ridley Scott||Director|".
        /// </summary>
        private static string Describe(CastMember member)
        {
            return string.Join("|", member.FullName, member.Role, member.Activity, member.Picture);
        }

        /// <summary>
        /// Opens the dialog as the host does and, once it is shown, makes the choices and presses the button.
        /// </summary>
        private static void ShowOptionAndAnswer(XBMC reader, bool useExtraFanArt, string traceLevel, string button)
        {
            // The Windows Forms timer ticks on this thread, from the message loop that runs while
            // ShowOption has the dialog open; 200 ms gives the dialog time to appear.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // Stopped first, so the dialog is answered only once.
                timer.Stop();
                // Single throws unless exactly one Option form is open. The controls are found by
                // the Name values the designer gives them, and clicking a button also closes the
                // dialog through its DialogResult.
                Form option = Application.OpenForms.OfType<Option>().Single();
                ((CheckBox)option.Controls["checkBoxUseExtraFanArt"]).Checked = useExtraFanArt;
                ((ComboBox)option.Controls["comboBoxTraceLevel"]).SelectedItem = traceLevel;
                ((Button)option.Controls[button]).PerformClick();
            };
            timer.Start();

            reader.ShowOption();
            // Reached only after ShowOption returns.
            timer.Dispose();
        }

        private void Write(string name, string content)
        {
            // Everything is written into the test's own temporary folder.
            File.WriteAllText(Path.Combine(this.folder, name), content);
        }

        private void CreateEmptyFiles(params string[] names)
        {
            foreach (string name in names)
            {
                // Nested names such as "extrafanart/fanart1.jpg" need their folder created before
                // the empty file is written.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(this.folder, name)));
                this.Write(name, string.Empty);
            }
        }

        private Uri Uri(string name)
        {
            // An absolute file Uri inside the test folder, in the form the assertions compare
            // against the reader's image and trailer lists.
            return new Uri(Path.Combine(this.folder, name));
        }

        #endregion
    }
}
