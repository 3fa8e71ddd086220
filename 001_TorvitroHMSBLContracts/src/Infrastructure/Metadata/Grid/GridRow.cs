/*
 * One grid row whose Values array is the params array exactly as passed, with one value per column
 * position.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Grid
{
	[DataContract]
	public class GridRow
	{
		public GridRow(params object[] values)
		{
			this.Values = values;
		}

		[DataMember]
		public object[] Values { get; set; }
	}
}
