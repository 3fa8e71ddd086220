/*
 * String specialization of BaseParameter whose two constructors only forward the id, title,
 * optional description and value to the base.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Parameters
{
	[DataContract]
	public class StringParameter : BaseParameter<string>
	{
		public StringParameter(string id, string title, string value)
			: base(id, title, value)
		{
		}
		public StringParameter(string id, string title, string description, string value)
			: base(id, title, description, value)
		{
		}
	}
}
