using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Карточка сущности с идентификатором
    /// </summary>
    public interface IEntityCardViewModel : IHasId
    {
    }
}
