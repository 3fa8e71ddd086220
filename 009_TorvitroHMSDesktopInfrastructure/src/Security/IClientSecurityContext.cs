using Torvitro.HMS.BL.Contracts.Security;

namespace Torvitro.HMS.Desktop.Infrastructure.Security
{
    /// <summary>
    /// Кто работает в клиенте и в каком отеле
    /// </summary>
    public interface IClientSecurityContext
    {
        TorvitroPrincipal CurrentPrincipal { get; set; }

        long CurrentPropertyId { get; }
    }
}
