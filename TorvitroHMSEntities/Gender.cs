using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Sex of a guest (stored as its one-letter code).
    /// </summary>
    [DataContract]
    public class Gender : EntityEnum<Gender>
    {
        public static readonly Gender Male = new Gender("M", "Male");
        public static readonly Gender Female = new Gender("F", "Female");

        public Gender()
        {
        }

        public Gender(string code, string name)
            : base(code, name)
        {
        }
    }
}
