using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of a folio (stored as its code in Folio.Status).
    /// </summary>
    [DataContract]
    public class FolioStatus : EntityEnum<FolioStatus>
    {
        public static readonly FolioStatus Open = new FolioStatus("OPEN", "Open");
        public static readonly FolioStatus Closed = new FolioStatus("CLOSED", "Closed");

        public FolioStatus()
        {
        }

        public FolioStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
