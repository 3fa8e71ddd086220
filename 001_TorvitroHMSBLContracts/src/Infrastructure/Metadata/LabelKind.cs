/*
 * Label tone, where Neutral is 0, then Positive and Negative.
 */
namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
    public enum LabelKind
    {
        Neutral,
        Positive,
        Negative
    }
}
