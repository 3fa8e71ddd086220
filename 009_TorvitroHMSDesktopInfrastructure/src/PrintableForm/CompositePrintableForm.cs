using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.Infrastructure.PrintableForm
{
    /// <summary>
    /// Печатная форма из нескольких форм: они печатаются в порядке добавления
    /// </summary>
    public class CompositePrintableForm : PrintableFormDto
    {
        public CompositePrintableForm(PrintableFormViewModel printableFormViewModel, ViewModelContext context, IReportFactory reportFactory)
            : base(printableFormViewModel, context, reportFactory)
        {
        }

        public List<PrintableFormDto> Forms { get; } = new List<PrintableFormDto>();

        /// <summary>
        /// A form without an entity of its own is logged for the entity of the whole document.
        /// </summary>
        public override void PrintForm()
        {
            foreach (var form in Forms)
            {
                if (form.PrintFormRequest == null)
                    form.PrintFormRequest = PrintFormRequest;
                form.PrintForm();
            }
        }
    }
}
