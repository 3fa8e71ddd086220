/*
 * Release filter: Any is 0, then Released and NonReleased.
 */
namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
    public enum ReleaseState
    {
        Any,
        Released,
        NonReleased
    }
}
