/*
 * Binds a report dictionary entry as a tree node whose parent and children are resolved through
 * Dictionaries.Report by ParentReportId, with nothing cached. ChildReports returns every report
 * that names this one as its parent, while the ChildNodes view exposed through ITreeNode drops
 * soft-deleted ones.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ReportViewModel : DictionaryEntityViewModel<Report>, ITreeNode
    {
        public ReportViewModel ParentReport
        {
            get { return Dictionaries.Report.Get(Model.ParentReportId); }
            set
            {
                // A null value always clears the parent id and notifies, while a report that
                // already points to the same Id is left alone.
                if (value == null || Model.ParentReportId != value.Id)
                {
                    Model.ParentReportId = value?.Model.Id;
                    OnPropertyChanged("ParentReport");
                }
            }
        }

        /// <summary>
        /// Id отчета, по которому создан данный отчет
        /// </summary>
        public long? ParentReportId
        {
            get => Model.ParentReportId;
            set
            {
                if( Model.ParentReportId == value )
                    return;
                Model.ParentReportId = value;
                OnPropertyChanged("ParentReportId");
            }
        }

        public IEnumerable<ReportViewModel> ChildReports
        {
            // Deferred query: each enumeration scans the whole Dictionaries.Report collection, and
            // deleted children are included here.
            get { return Dictionaries.Report.Where(r => r.ParentReportId == Id); }
        }

        public string Uri
        {
            get { return Model.Uri; }
            set
            {
                if (Model.Uri == value)
                    return;
                Model.Uri = value;
                OnPropertyChanged("Uri");
            }
        }

        public IEnumerable<object> ChildNodes => ChildReports.Where(r => r.DeletedDate == null);

        public ITreeNode ParentNode => ParentReport;

        public ReportViewModel(Report model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
