using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of a repair request (stored as its code in RepairRequest.Status).
    /// </summary>
    [DataContract]
    public class RepairRequestStatus : EntityEnum<RepairRequestStatus>
    {
        public static readonly RepairRequestStatus Opened = new RepairRequestStatus("OPEN", "Opened");
        public static readonly RepairRequestStatus Closed = new RepairRequestStatus("CLOSED", "Closed");

        public RepairRequestStatus()
        {
        }

        public RepairRequestStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
