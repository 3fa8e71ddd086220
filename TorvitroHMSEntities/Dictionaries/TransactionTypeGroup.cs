/*
 * Grouping entry for transaction types, with no fields of its own.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class TransactionTypeGroup : PropertySpecificDictionary
    {
    }
}
