/*
 * Returns the client modules as an array of strings.
 */
namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
    public interface IClientModulesProvider
    {
        string[] GetClientModules();
    }
}
