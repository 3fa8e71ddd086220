namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// A request or model that can ask the server not to create the automatic transfer
    /// instructions when it is saved.
    /// </summary>
    public interface ISkipAutoTransferCreation
    {
        bool SkipAutoTransferCreation { get; set; }
    }
}
