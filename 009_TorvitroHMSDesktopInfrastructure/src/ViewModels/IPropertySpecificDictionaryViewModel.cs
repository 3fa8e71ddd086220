using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Запись справочника, принадлежащая одному отелю
    /// </summary>
    public interface IPropertySpecificDictionaryViewModel
    {
        long PropertyId { get; set; }

        PropertyViewModel Property { get; }
    }
}
