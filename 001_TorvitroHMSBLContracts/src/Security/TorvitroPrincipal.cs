using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Security;

namespace Torvitro.HMS.BL.Contracts.Security
{
    /// <summary>
    /// The signed-in user together with the profile that holds the properties (hotels) the user
    /// works in.
    /// </summary>
    [DataContract]
    public class TorvitroPrincipal : QuircoPrincipal
    {
        [DataMember]
        public UserProfile UserProfile { get; set; }

        public long UserId
        {
            get { return User.Id; }
        }

        public long[] PropertyIds
        {
            get { return UserProfile.Properties.Select(p => p.PropertyId).ToArray(); }
        }
    }
}
