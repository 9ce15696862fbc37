/*
 * Copies the six string fields of a ClubSet into a ClubStub, turning a null set or any null field
 * into an empty string so that no property is null right after construction.
 */
using GameTubePortable.JSON;
using System;

namespace GameTubePortable.Models
{
    public class ClubStub
    {
        public String image { get; set; }
        public String title { get; set; }
        public String name { get; set; }
        public String authorImage { get; set; }
        public String like { get; set; }
        public String description { get; set; }

        /// <summary>
        /// The parameterless form runs the ClubSet constructor with a new ClubSet, so both paths
        /// follow the same null-to-empty rule.
        /// </summary>
        public ClubStub() : this(new ClubSet())
        {
        }

        public ClubStub(ClubSet _ClubSet)
        {
            _ClubSet = _ClubSet ?? new ClubSet();
            this.image = _ClubSet.image ?? "";
            this.title = _ClubSet.title ?? "";
            this.name = _ClubSet.name ?? "";
            this.authorImage = _ClubSet.authorImage ?? "";
            this.like = _ClubSet.like ?? "";
            this.description = _ClubSet.description ?? "";
        }
    }
}
