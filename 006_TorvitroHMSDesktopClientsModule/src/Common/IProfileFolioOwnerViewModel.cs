using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.ClientsModule.Common
{
    /// <summary>
    /// Владелец фолио профиля гостя или компании: его account type отбирает коды транзакций фолио
    /// </summary>
    public interface IProfileFolioOwnerViewModel : IFolioOwnerViewModel<FolioViewModel>
    {
        AccountType ProfileAccountType { get; }
    }
}
