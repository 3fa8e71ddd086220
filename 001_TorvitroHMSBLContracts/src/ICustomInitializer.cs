/*
 * Contract for named initialization routines, optionally run in the background.
 */
namespace Torvitro.HMS.BL.Contracts
{
    public interface ICustomInitializer
    {
        void Initialize();
        bool RunInBackground { get; }
        string InitializerName { get; }
    }
}
