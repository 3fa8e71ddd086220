using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of a guest or company profile (stored as its code).
    /// </summary>
    [DataContract]
    public class ProfileStatus : EntityEnum<ProfileStatus>
    {
        public static readonly ProfileStatus Open = new ProfileStatus("OPEN", "Open");
        public static readonly ProfileStatus Closed = new ProfileStatus("CLOSED", "Closed");

        public ProfileStatus()
        {
        }

        public ProfileStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
