/*
 * Grid section made of columns and rows. BuildStatisticsGrid fills each row with one value per
 * column, in column order.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Grid
{
	[DataContract]
	public class GridSection : InfrastructureSection
	{
		[DataMember]
		public GridColumn[] Columns { get; set; }

		[DataMember]
		public GridRow[] Rows { get; set; }
	}
}
