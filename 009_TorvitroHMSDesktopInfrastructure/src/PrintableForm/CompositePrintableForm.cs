using System;
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.Infrastructure.PrintableForm
{
    /// <summary>
    /// Печатная форма из нескольких форм: один отчёт получает параметры и данные всех форм
    /// </summary>
    public class CompositePrintableForm : PrintableFormDto
    {
        public CompositePrintableForm(PrintableFormViewModel printableFormViewModel, ViewModelContext context, IReportFactory reportFactory)
            : base(printableFormViewModel, context, reportFactory)
        {
        }

        public List<PrintableFormDto> Forms { get; } = new List<PrintableFormDto>();

        public override Dictionary<string, object> GetReportData()
        {
            return Union(base.GetReportData(), form => form.GetReportData());
        }

        /// <summary>
        /// The entity of the whole document, then the forms' parameters.
        /// </summary>
        public override Dictionary<string, object> GetFormParameters()
        {
            return Union(base.GetFormParameters(), form => form.GetFormParameters());
        }

        /// <summary>
        /// Where two forms give the same key, the form added first keeps it.
        /// </summary>
        private Dictionary<string, object> Union(Dictionary<string, object> result, Func<PrintableFormDto, Dictionary<string, object>> get)
        {
            foreach (var form in Forms)
                foreach (var pair in get(form))
                    result.TryAdd(pair.Key, pair.Value);
            return result;
        }
    }
}
