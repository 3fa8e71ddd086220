// Stand-in for the Quirco device integration library: how a key card is written.
namespace Quirco.Common.DeviceIntergration.KeyCard
{
    public enum CardCreationMode
    {
        New,
        Additional,
        CreateWithQuery,
        OverwriteWithoutQuery
    }
}
