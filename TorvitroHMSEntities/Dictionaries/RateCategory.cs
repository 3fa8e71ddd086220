using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Category of a rate; Rate.Category keeps its code.
    /// </summary>
    [DataContract]
    public class RateCategory : EntityEnum<RateCategory>
    {
        public static readonly RateCategory Guest = new RateCategory("GUEST", "Guest");

        public RateCategory()
        {
        }

        public RateCategory(string code, string name)
            : base(code, name)
        {
        }
    }
}
