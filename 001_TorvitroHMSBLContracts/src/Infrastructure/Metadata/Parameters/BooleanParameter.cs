/*
 * Bool specialization of BaseParameter whose two constructors only forward the id, title, optional
 * description and value to the base.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Parameters
{
	[DataContract]
	public class BooleanParameter : BaseParameter<bool>
	{
		public BooleanParameter(string id, string title, bool value)
			: base(id, title, value)
		{
		}

		public BooleanParameter(string id, string title, string description, bool value)
			: base(id, title, description, value)
		{
		}
	}
}
