/*
 * Copies the five string fields of a GameInfoSet into a GameInfoStub, using a new GameInfoSet for
 * a null argument and an empty string for any null field. The parameterless constructor does the
 * same with a fresh set.
 */
using GameTubePortable.JSON;
using System;

namespace GameTubePortable.Models
{
    public class GameInfoStub
    {
        public String id { get; set; }
        public String name { get; set; }
        public String image { get; set; }
        public String date { get; set; }
        public String weblink { get; set; }

        public GameInfoStub() : this(new GameInfoSet())
        {
        }

        public GameInfoStub(GameInfoSet _GameInfoSet)
        {
            _GameInfoSet = _GameInfoSet ?? new GameInfoSet();
            this.id = _GameInfoSet.id ?? "";
            this.name = _GameInfoSet.name ?? "";
            this.image = _GameInfoSet.image ?? "";
            this.date = _GameInfoSet.date ?? "";
            this.weblink = _GameInfoSet.weblink ?? "";
        }
    }
}
