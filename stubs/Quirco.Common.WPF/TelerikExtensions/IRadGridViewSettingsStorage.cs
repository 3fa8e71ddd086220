// Stand-in for the Quirco WPF library: where grid column layouts are kept.
namespace Quirco.Common.WPF.TelerikExtensions
{
    public interface IRadGridViewSettingsStorage
    {
    }
}
