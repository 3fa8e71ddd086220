/*
 * Serializable module descriptor with an id, a title and an optional Permission. The
 * three-argument constructor chains to the two-argument one and then adds the permission, which
 * otherwise keeps its default.
 */
using System.Runtime.Serialization;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
	[DataContract]
	public class ModuleDescription
	{
		public ModuleDescription()
		{
		}

		public ModuleDescription(string id, string title)
		{
			this.Id = id;
			this.Title = title;
		}

		public ModuleDescription(string id, string title, Permission permission)
			: this(id, title)
		{
			this.Permission = permission;
		}

		[DataMember]
		public string Id { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public Permission Permission { get; set; }
	}
}
