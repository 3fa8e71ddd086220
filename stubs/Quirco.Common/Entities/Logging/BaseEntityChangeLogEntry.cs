// Stand-in for the Quirco framework (Quirco.Common): one entry of the entity change log. The
// entity itself is kept as gzipped JSON that names its own type, so it can be read back untyped.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace Quirco.Common.Entities.Logging
{
    [DataContract]
    [KnownType(typeof(EntityChangeLogEntry))]
    public abstract class BaseEntityChangeLogEntry
    {
        private static readonly JsonSerializerSettings EntitySettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize
        };

        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public long SystemId { get; set; }

        [DataMember]
        public string EntityType { get; set; }

        [DataMember]
        public long EntityId { get; set; }

        [DataMember]
        public string EntityDisplayName { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public string Comment { get; set; }

        [DataMember]
        public ActionKind Action { get; set; }

        [DataMember]
        public byte[] EntityData { get; set; }

        [DataMember]
        public bool GzipCompressed { get; set; }

        public void SetEntity(object entity)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(entity, EntitySettings));
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
                    gzip.Write(bytes, 0, bytes.Length);
                EntityData = output.ToArray();
            }
            GzipCompressed = true;
        }

        /// <summary>The logged entity as its own type, or null when none was stored.</summary>
        public object GetEntity()
        {
            if (EntityData == null)
                return null;
            var bytes = EntityData;
            if (GzipCompressed)
            {
                using (var input = new GZipStream(new MemoryStream(EntityData), CompressionMode.Decompress))
                using (var output = new MemoryStream())
                {
                    input.CopyTo(output);
                    bytes = output.ToArray();
                }
            }
            return JsonConvert.DeserializeObject(Encoding.UTF8.GetString(bytes), EntitySettings);
        }

        public T GetEntity<T>()
        {
            var entity = GetEntity();
            return entity is T ? (T)entity : default(T);
        }
    }
}
