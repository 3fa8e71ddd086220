// Stand-in for the Quirco framework (Quirco.Common): a permission of the system. Category is its
// place in the permission tree, levels separated by '\' or '/'.
using System.Runtime.Serialization;
using Quirco.Common.Entities.Permissions;

namespace Quirco.Common.Entities.Security
{
    [DataContract]
    public class Permission : PermissionDto
    {
        public Permission()
        {
        }

        public Permission(long id, string code, string name, string category)
        {
            Id = id;
            Code = code;
            Name = name;
            Category = category;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Category { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
