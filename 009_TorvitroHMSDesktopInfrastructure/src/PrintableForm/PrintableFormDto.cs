using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.EF;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Reporting;

namespace Torvitro.HMS.Desktop.Infrastructure.PrintableForm
{
    /// <summary>
    /// Данные печатной формы: параметры и данные отчёта, из которых фабрика строит документ
    /// </summary>
    public class PrintableFormDto
    {
        private ReportDefinition _reportDefinition;

        public PrintableFormDto(PrintableFormViewModel printableFormViewModel, ViewModelContext context, IReportFactory reportFactory)
        {
            PrintableFormViewModel = printableFormViewModel;
            Context = context;
            ReportFactory = reportFactory;
        }

        public PrintableFormViewModel PrintableFormViewModel { get; }

        public ViewModelContext Context { get; }

        public IReportFactory ReportFactory { get; }

        public PrintFormRequest PrintFormRequest { get; set; }

        /// <summary>
        /// The entity the form is printed for, as the print log records it: the owner's model type,
        /// its Id (none for an entity not saved yet) and its session, if it has one.
        /// </summary>
        public PrintFormRequest PrintFormLogRequest<TModel>(ViewModel<TModel> owner)
        {
            var id = (owner.Model as IEntity<long>)?.Id ?? 0;
            return new PrintFormRequest
            {
                EntityTypeFullName = owner.Model.GetType().FullName,
                Id = id == 0 ? null : id.ToString(),
                Session = (owner.Model as IHasSession)?.SessionId.ToString()
            };
        }

        /// <summary>
        /// Loaded once, on first use.
        /// </summary>
        public ReportDefinition ReportDefinition => _reportDefinition ?? (_reportDefinition = ReportFactory.GetReportDefinition(PrintableFormViewModel.ReportUri));

        public virtual Dictionary<string, object> GetReportData()
        {
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// The printed entity, when known, goes to the report as EntityTypeFullName, EntityId and
        /// Session.
        /// </summary>
        public virtual Dictionary<string, object> GetFormParameters()
        {
            var parameters = new Dictionary<string, object>();
            if (PrintFormRequest != null)
            {
                parameters["EntityTypeFullName"] = PrintFormRequest.EntityTypeFullName;
                parameters["EntityId"] = PrintFormRequest.Id;
                parameters["Session"] = PrintFormRequest.Session;
            }
            return parameters;
        }

        /// <summary>
        /// Builds the report of the form and shows it.
        /// </summary>
        public virtual void PrintForm()
        {
            var report = ReportFactory.CreateReport(PrintableFormViewModel.ReportUri, GetFormParameters(), GetReportData(), null, false);
            report.Render(true);
            report.ShowDialog();
        }
    }
}
