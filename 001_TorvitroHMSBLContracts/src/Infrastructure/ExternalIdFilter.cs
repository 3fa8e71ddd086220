using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
	/// <summary>
	/// Request to get entity by external id
	/// </summary>
	[DataContract]
	public class ExternalIdFilter
	{
		/// <summary>
		/// External system identificator
		/// </summary>
		[DataMember]
		public string SystemId { get; set; }

		/// <summary>
		/// Entity type
		/// </summary>
		[DataMember]
		public Type EntityType { get; set; }

		/// <summary>
		/// Entity identificator
		/// </summary>
		[DataMember]
		public long? EntityId { get; set; }

		/// <summary>
		/// External entity identificator
		/// </summary>
		[DataMember]
		public string Value { get; set; }
	}
}
