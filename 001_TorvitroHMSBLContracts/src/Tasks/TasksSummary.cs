/*
 * Per-user task counts. IncompleteCount has no DataMember attribute, so the data contract
 * serializer leaves it out.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Tasks
{
	[DataContract]
	public class TasksSummary
	{
		[DataMember]
		public long? UserId { get; set; }
		[DataMember]
		public int NewCount { get; set; }
		public int IncompleteCount { get; set; }
	}
}
