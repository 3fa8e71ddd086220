/*
 * Nullable DateTime specialization of BaseParameter, so the value may be null. Both constructors
 * only forward their arguments to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Parameters
{
	[DataContract]
	public class NullableDateParameter : BaseParameter<DateTime?>
	{
		public NullableDateParameter(string id, string title, DateTime? value)
			: base(id, title, value)
		{
		}

		public NullableDateParameter(string id, string title, string description, DateTime? value)
			: base(id, title, description, value)
		{
		}
	}
}
