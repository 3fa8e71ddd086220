using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of an automatic transfer instruction (stored as its code in
    /// AutoTransferInstruction.Status); a disabled instruction no longer transfers.
    /// </summary>
    [DataContract]
    public class AutoTransferInstructionStatus : EntityEnum<AutoTransferInstructionStatus>
    {
        public static readonly AutoTransferInstructionStatus Active = new AutoTransferInstructionStatus("ACTIVE", "Active");
        public static readonly AutoTransferInstructionStatus Disabled = new AutoTransferInstructionStatus("DISABLED", "Disabled");

        public AutoTransferInstructionStatus()
        {
        }

        public AutoTransferInstructionStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
