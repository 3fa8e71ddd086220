/*
 * Serializable grid column header made of a title plus an optional width and group index, both
 * null unless set. The title constructor leaves them null.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata.Grid
{
    [DataContract]
    public class GridColumn
    {
        public GridColumn() { }

        public GridColumn(string title)
        {
            this.Title = title;
        }

        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public int? Width { get; set; }

        [DataMember]
        public int? GroupIndex { get; set; }
    }
}
