/*
 * Fixed set of invoice blank statuses, each a code with a display name, built on EntityEnum.
 */
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of an invoice blank (stored as its code in InvoiceBlank.Status).
    /// </summary>
    [DataContract]
    public class InvoiceBlankStatus : EntityEnum<InvoiceBlankStatus>
    {
        public static readonly InvoiceBlankStatus New = new InvoiceBlankStatus("NEW", "New");
        public static readonly InvoiceBlankStatus Reserved = new InvoiceBlankStatus("RESERVED", "Reserved");
        public static readonly InvoiceBlankStatus Printed = new InvoiceBlankStatus("PRINTED", "Printed");
        /// <summary>
        /// The stored code is "DEFECT", not the name "Defective", so compare against this field
        /// rather than a literal.
        /// </summary>
        public static readonly InvoiceBlankStatus Defective = new InvoiceBlankStatus("DEFECT", "Defective");

        public InvoiceBlankStatus()
        {
        }

        public InvoiceBlankStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
