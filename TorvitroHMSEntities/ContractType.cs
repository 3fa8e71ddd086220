using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Role of a company a folio contract is made for: its own stay, as payer, or as agent.
    /// </summary>
    [DataContract]
    public enum ContractType
    {
        [EnumMember] Company = 1,
        [EnumMember] Payer = 2,
        [EnumMember] Agent = 3,
    }
}
