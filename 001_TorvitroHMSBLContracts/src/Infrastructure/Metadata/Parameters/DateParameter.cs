/*
 * DateTime specialization of BaseParameter whose two constructors only forward the id, title,
 * optional description and value to the base.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Parameters
{
	[DataContract]
	public class DateParameter : BaseParameter<DateTime>
	{
		public DateParameter(string id, string title, DateTime value)
			: base(id, title, value)
		{
		}

		public DateParameter(string id, string title, string description, DateTime value)
			: base(id, title, description, value)
		{
		}
	}
}
