using System.ComponentModel;

namespace Torvitro.HMS.Shared
{
    /// <summary>
    /// Unit of the guarantee amount of a guarantee kind; the description is shown after the amount.
    /// </summary>
    public enum GuaranteeAmountUnit
    {
        [Description("%")]
        Percent,

        [Description("nights")]
        Nights,

        [Description("in currency")]
        Money
    }
}
