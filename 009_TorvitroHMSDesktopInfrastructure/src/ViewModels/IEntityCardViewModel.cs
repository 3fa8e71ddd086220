namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Карточка сущности с идентификатором
    /// </summary>
    public interface IEntityCardViewModel
    {
        long Id { get; }

        bool IsNew { get; }
    }
}
