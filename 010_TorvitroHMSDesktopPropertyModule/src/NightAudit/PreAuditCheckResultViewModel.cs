/*
 * Wraps a single pre-audit check result for display and editing, passing its properties straight
 * through to the model. The text and severity setters return early when the value is unchanged, so
 * they raise no change notification in that case; HasConfirmed notifies on every set. The two
 * derived flags are computed from SeverityLevel on each read.
 */
using Torvitro.HMS.BL.Contracts.Audit;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.PropertyModule.NightAudit
{
    public class PreAuditCheckResultViewModel : ViewModel<PreAuditCheckResult>
    {
        [UiAspect]
        public bool HasConfirmed
        {
            get { return Model.HasConfirmed; }
            set
            {
                Model.HasConfirmed = value;
                OnPropertyChanged("HasConfirmed");
            }
        }
        /// <summary>
        /// Relies on the declared order of AuditCheckSeverityLevel: any level ordered after Warning
        /// counts as needing confirmation.
        /// </summary>
        [AffectedByProperties("SeverityLevel")]
        public bool NeedsConfirmation
        {
            get { return SeverityLevel > AuditCheckSeverityLevel.Warning; }
        }
        /// <summary>
        /// Narrower than NeedsConfirmation: only the Recoverable and Critical levels may be
        /// confirmed, regardless of where other levels sort.
        /// </summary>
        [AffectedByProperties("SeverityLevel")]
        public bool CanBeConfirmed
        {
            get
            {
                return SeverityLevel == AuditCheckSeverityLevel.Recoverable || 
                    SeverityLevel == AuditCheckSeverityLevel.Critical;
            }
        }

        [UiAspect]
        public string CheckName
        {
            get { return Model.CheckName; }
            set
            {
                if (Model.CheckName == value)
                    return;
                Model.CheckName = value;
                OnPropertyChanged("CheckName");
            }
        }
        [UiAspect]
        public AuditCheckSeverityLevel SeverityLevel
        {
            get { return Model.SeverityLevel; }
            set
            {
                // Skipping equal values avoids a SeverityLevel notification, which the two derived
                // flags are declared to depend on.
                if (Model.SeverityLevel == value)
                    return;
                Model.SeverityLevel = value;
                OnPropertyChanged("SeverityLevel");
            }
        }

        [UiAspect]
        public string Details
        {
            get { return Model.Details; }
            set
            {
                if (Model.Details == value)
                    return;
                Model.Details = value;
                OnPropertyChanged("Details");
            }
        }

        /// <summary>
        /// The model is attached through UpdateModel, so every property reads from it from
        /// construction on.
        /// </summary>
        public PreAuditCheckResultViewModel(PreAuditCheckResult model)
        {
            UpdateModel(model);
        }
    }
}
