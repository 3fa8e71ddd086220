/*
 * Read-only view of one property audit log record: most values pass straight through from the
 * model, while the status description and user are resolved through the dictionaries held by the
 * context passed to the constructor.
 */
using System;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.PropertyModule.NightAudit
{
    public class PropertyAuditLogViewModel : ViewModel<PropertyAuditLog>
    {
        readonly ViewModelContext _context;

        public PropertyAuditLogViewModel(ViewModelContext context, PropertyAuditLog model)
        {
            _context = context;
            UpdateModel(model);
        }

        public PropertyAuditStatus AuditStatus { get { return Model.PropertyAuditStatus; } }
        public string AuditStatusDescription
        {
            // Single throws unless the status dictionary holds exactly one entry for this status.
            get { return _context.Dictionaries.PropertyAuditStatus.Single(a => a.Key == AuditStatus).Value; }
        }

        public DateTime HotelDate { get { return Model.HotelDate; } }
        public string Message { get { return Model.Message; } }
        public int AttemptNo { get { return Model.AttemptNo; } }
        
        public DateTime LogDate { get { return Model.ModifiedDate; } }
        public TimeSpan? Duration { get { return Model.Duration; } }


        /// <summary>
        /// Resolved from the user dictionary on each read, using the model's UserId.
        /// </summary>
        public UserViewModel User { get { return _context.Dictionaries.User.Get(Model.UserId); } }
    }
}
