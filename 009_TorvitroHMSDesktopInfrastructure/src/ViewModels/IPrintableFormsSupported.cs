using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Карточка, из которой можно печатать формы
    /// </summary>
    public interface IPrintableFormsSupported
    {
        bool IsPrintableFormsSupported { get; }

        List<PrintableFormViewModel> AvailablePrintableForms { get; }
    }
}
