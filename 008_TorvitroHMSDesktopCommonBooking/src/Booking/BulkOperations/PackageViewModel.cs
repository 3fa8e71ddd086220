using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.Booking.BulkOperations
{
    /// <summary>
    /// Вюха для пакетов.
    /// </summary>
    public class PackageViewModel: ViewModel<long>
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="id">Первичный ключ типа пакета.</param>
        /// <param name="dictionaries">Словари.</param>
        public PackageViewModel(long id, DictionaryRegistry dictionaries)
        {

        }
    }
}
