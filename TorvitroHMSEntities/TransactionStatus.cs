using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of a folio transaction (stored as its code in Transaction.Status).
    /// </summary>
    [DataContract]
    public class TransactionStatus : EntityEnum<TransactionStatus>
    {
        public static readonly TransactionStatus Scheduled = new TransactionStatus("SCHED", "Scheduled");
        public static readonly TransactionStatus Processed = new TransactionStatus("PROC", "Processed");

        public TransactionStatus()
        {
        }

        public TransactionStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
