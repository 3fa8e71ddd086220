/*
 * Three modes with implicit values 0 to 2, where Default is 0.
 */
namespace Torvitro.HMS.BL.Contracts.Groups
{
    public enum SynchronizationMode
    {
        Default,
        NoSync,
        LiveModel
    }
}
