namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>
    /// An owner of a folio (reservation, group booking, guest or company profile).
    /// </summary>
    public interface IHasFolio
    {
        long? FolioId { get; }

        Folio Folio { get; }
    }
}
