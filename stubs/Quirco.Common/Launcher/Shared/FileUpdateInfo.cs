// Stand-in for the Quirco framework (Quirco.Common): one entry of the update file list.
using System.Runtime.Serialization;

namespace Quirco.Common.Launcher.Shared
{
    [DataContract]
    public class FileUpdateInfo
    {
        /// <summary>The name to pass back to GetFileContents.</summary>
        [DataMember]
        public string FullFileName { get; set; }

        [DataMember]
        public string Hash { get; set; }
    }
}
