/*
 * Offers two fixed account kinds, each a shared static instance that pairs a code with a display
 * name through the EntityEnum base.
 */
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Kind of account (stored as its code in Account.AccountType).
    /// </summary>
    [DataContract]
    public class AccountType : EntityEnum<AccountType>
    {
        public static readonly AccountType GuestProfile = new AccountType("GUEST", "Guest profile");
        public static readonly AccountType CompanyProfile = new AccountType("COMPANY", "Company profile");

        /// <summary>
        /// Sets no code or name itself, unlike the constructor below that passes both to the base.
        /// </summary>
        public AccountType()
        {
        }

        public AccountType(string code, string name)
            : base(code, name)
        {
        }
    }
}
