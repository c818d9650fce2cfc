// Stand-in for the MetaVideoEditorEvolved host: its entities, with the properties that the XBMC Reader add-in sets.
using System;
using System.Collections.Generic;

namespace MetaVideoEditorEvolved.AddIn.Entity
{
    public class Movie
    {
        public string Title { get; set; }

        public string OriginalTitle { get; set; }

        public string SortTitle { get; set; }

        public string Overview { get; set; }

        public float Rating { get; set; }

        public int Year { get; set; }

        public int Duration { get; set; }

        public string MPAARating { get; set; }

        public List<string> Genres { get; set; }

        public List<string> Countries { get; set; }

        public List<string> Studios { get; set; }

        public List<Uri> Posters { get; set; }

        public List<Uri> Backdrops { get; set; }

        public List<Trailer> Trailers { get; set; }

        public List<CastMember> CastMembers { get; set; }
    }

    public class Serie
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Overview { get; set; }

        public float Rating { get; set; }

        public int Year { get; set; }

        public List<string> Genres { get; set; }

        public List<string> Studios { get; set; }

        public List<Uri> Posters { get; set; }

        public List<Uri> Backdrops { get; set; }

        public List<Uri> Graphicals { get; set; }

        public List<CastMember> CastMembers { get; set; }
    }

    public class Season
    {
        public int Number { get; set; }

        public List<Uri> Images { get; set; }
    }

    public class Episode
    {
        public string Name { get; set; }

        public int Number { get; set; }

        public int SeasonNumber { get; set; }

        public string Overview { get; set; }

        public float Rating { get; set; }

        public string FirstAired { get; set; }

        public List<string> Directors { get; set; }

        public List<string> Writers { get; set; }

        public List<string> GuestStars { get; set; }

        public List<Uri> Images { get; set; }
    }

    public class CastMember
    {
        public string FullName { get; set; }

        public string Role { get; set; }

        public string Activity { get; set; }

        public Uri Picture { get; set; }
    }

    public class Trailer
    {
        public Uri DefaultPath { get; set; }
    }
}
