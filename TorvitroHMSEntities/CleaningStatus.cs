/*
 * Provides the fixed set of room cleaning states as shared static instances on EntityEnum. Each
 * instance pairs a code with a display name.
 */
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Cleaning state of a room (stored as its code).
    /// </summary>
    [DataContract]
    public class CleaningStatus : EntityEnum<CleaningStatus>
    {
        /// <summary>
        /// The code string is the stored value, so it must stay unchanged once rows use it.
        /// </summary>
        public static readonly CleaningStatus Clean = new CleaningStatus("CLEAN", "Clean");
        public static readonly CleaningStatus Dirty = new CleaningStatus("DIRTY", "Dirty");
        public static readonly CleaningStatus Inspection = new CleaningStatus("INSPECT", "Inspection");

        /// <summary>
        /// Builds an instance with no code or name passed to the base.
        /// </summary>
        public CleaningStatus()
        {
        }

        public CleaningStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
