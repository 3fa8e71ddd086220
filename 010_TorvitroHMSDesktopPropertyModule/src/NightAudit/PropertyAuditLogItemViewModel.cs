/*
 * Read-only wrapper over one audit log item, exposing its status, description and modification
 * time; RecordDate is the item's ModifiedDate under a display name.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.PropertyModule.NightAudit
{
    public class PropertyAuditLogItemViewModel : ViewModel<PropertyAuditLogItem>
    {

        public PropertyAuditStatus Status { get { return Model.PropertyAuditStatus; } }
        public string Description { get { return Model.Description; } }

        public DateTime RecordDate { get { return Model.ModifiedDate; } }

        public PropertyAuditLogItemViewModel(PropertyAuditLogItem model)
        {
            UpdateModel(model);
        }
    }
}
