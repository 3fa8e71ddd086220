// Stand-in for the Quirco framework (Quirco.Common): a permission as a key of per-object permission
// maps; two of them are equal when their Ids are.
using System.Runtime.Serialization;

namespace Quirco.Common.Entities.Permissions
{
    [DataContract]
    public class PermissionDto
    {
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string Code { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as PermissionDto;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
