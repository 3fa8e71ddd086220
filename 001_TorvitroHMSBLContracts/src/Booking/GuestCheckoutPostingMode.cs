/*
 * Data-contract choices for posting at guest checkout. Only CurrentDay is numbered, so the others
 * take 2, 3 and 4.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public enum GuestCheckoutPostingMode
    {
        [Description("Current day")]
        [EnumMember]
        CurrentDay = 1,
        [Description("Don't post")]
        [EnumMember]
        NoPost,
        [Description("Post all")]
        [EnumMember]
        AllDays,
        [Description("Final settlement")]
        [EnumMember]
        FinalSettlement
    }
}
