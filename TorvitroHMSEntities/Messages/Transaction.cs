using System.Runtime.Serialization;

namespace Torvitro.HMS.Messages.Folio
{
    /// <summary>
    /// A folio item of a payment order sent to online acquiring.
    /// </summary>
    [DataContract]
    public class Transaction
    {
    }
}
