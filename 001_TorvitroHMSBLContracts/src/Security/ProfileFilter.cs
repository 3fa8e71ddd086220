/*
 * Profile filter that adds a free-text query to the tag filter criteria.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Security
{
	[DataContract]
	public class ProfileFilter : Clients.TagFilter
	{
		[DataMember]
		public string Query { get; set; }
	}
}
