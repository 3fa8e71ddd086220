/*
 * Gives a module's description and returns its infrastructure section on request.
 */
namespace Torvitro.HMS.BL.Contracts.Infrastructure.Metadata
{
    public interface IModuleInfrastructureMetadataProvider
    {
        ModuleDescription Description { get; }

        InfrastructureModuleSection GetModuleSection();
    }
}
