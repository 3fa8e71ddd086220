using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// A user's open connection to the server: since when and from where.
    /// </summary>
    [DataContract]
    public class UserConnectionInfo
    {
        [DataMember]
        public DateTime ConnectionDate { get; set; }

        [DataMember]
        public string ConnectionSource { get; set; }
    }
}
