/*
 * Fixed set of invoice statuses, each a code with a display name, on the EntityEnum base.
 */
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of an invoice (stored as its code in Invoice.Status).
    /// </summary>
    [DataContract]
    public class InvoiceStatus : EntityEnum<InvoiceStatus>
    {
        public static readonly InvoiceStatus New = new InvoiceStatus("NEW", "New");
        public static readonly InvoiceStatus Printed = new InvoiceStatus("PRINTED", "Printed");
        /// <summary>
        /// The stored code is "CANCEL", not the name "Cancelled".
        /// </summary>
        public static readonly InvoiceStatus Cancelled = new InvoiceStatus("CANCEL", "Cancelled");

        public InvoiceStatus()
        {
        }

        public InvoiceStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
