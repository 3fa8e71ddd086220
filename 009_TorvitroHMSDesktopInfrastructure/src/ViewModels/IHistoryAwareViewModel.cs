using Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Карточка, умеющая показывать историю изменений своей сущности
    /// </summary>
    public interface IHistoryAwareViewModel
    {
        EntityHistoryViewModel History { get; }

        void ShowChangeLogItem(ChangeLogItemViewModel item);

        void ResetToCurrentModel();
    }
}
