/*
 * Data contract that describes a stored file without its content. It holds identifiers, an owner
 * given as an id and type string, an optional preview byte array, the file name and user and time
 * audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.FileStorage
{
    [DataContract(Namespace = "http://jalbebex.com")]
    public class FileMetaData
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string FileStorageId { get; set; }

        [DataMember]
        public string OwnerId { get; set; }

        [DataMember]
        public string OwnerType { get; set; }

        [DataMember]
        public byte[] FilePreviewData { get; set; }

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public long CreatedUserId { get; set; }

        [DataMember]
        public long ModifiedUserId { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// The type is nullable, so the value can stay null, unlike the non-nullable CreatedDate
        /// and ModifiedDate.
        /// </summary>
        [DataMember]
        public DateTime? DeletedDate { get; set; }

        /// <summary>
        /// Size is nullable as well, so metadata can be sent before a length is known.
        /// </summary>
        [DataMember]
        public long? Size { get; set; }
    }
}
