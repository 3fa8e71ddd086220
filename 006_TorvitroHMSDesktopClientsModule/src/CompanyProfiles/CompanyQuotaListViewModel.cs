/*
 * Keeps a nested observable collection of quota view models over a company profile's quota list
 * and exposes add and delete commands for it. Each item is wrapped as the edit profile's nested
 * quota view model, tied back to the parent. New quotas are seeded from the parent context's
 * current property. Changing the selection re-evaluates whether delete can run.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Common.Booking.Quotas;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;


namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public class CompanyQuotaListViewModel : NestedObservableCollectionEx<Quota, QuotaViewModel>
    {
        readonly EditCompanyProfileViewModel _parent;
        NamedCommand _cmdAdd;
        NamedCommand _cmdDelete;


        /// <summary>
        /// The quotas of the parent profile; their view models are built on Initialize.
        /// </summary>
        public CompanyQuotaListViewModel(EditCompanyProfileViewModel parent, ICollection<Quota> quotas, bool lazyInitialization)
            : base(quotas, lazyInitialization)
        {
            _parent = parent;
            // This subscription keeps the delete command's enabled state in step with the current
            // selection.
            SelectedItemChanged += CompanyQuotaListViewModel_SelectedItemChanged;
        }


        void CompanyQuotaListViewModel_SelectedItemChanged(object sender, EventArgs e)
        {
            InvalidateCommands();
        }

        void InvalidateCommands()
        {
            CmdDelete.RaiseCanExecuteChanged();
        }

        protected override QuotaViewModel BuildViewModel(Quota model)
        {
            return new EditCompanyProfileViewModel.CompanyProfileQuotaViewModel(_parent, model);
        }


        public NamedCommand CmdAdd
        {
            get
            {
                // The command is created once on first read and cached.
                // EditCompanyProfileViewModel later renames it and sets its kind and icon on this
                // same instance.
                return _cmdAdd ?? (_cmdAdd = new NamedCommand("Add new".Loc(), CmdAddItem));
            }
        }


        public NamedCommand CmdDelete
        {
            get
            {
                // Execution also requires the Quota_Delete permission, on top of the CanExecute
                // check below.
                return _cmdDelete ??
                       (_cmdDelete =
                        new NamedCommand("Delete".Loc(), CmdDeleteSelectedItem).WithExecutePermissions(TorvitroPermission.Quota_Delete));
            }
        }


        protected override bool CmdDeleteSelectedItemCanExecute()
        {
            // Once the base check passes, an unsaved quota may be deleted without further checks,
            // while a saved one needs the Quota_Delete permission on the selected item.
            return base.CmdDeleteSelectedItemCanExecute() &&
                   (SelectedItem.Model.IsNew || SelectedItem.HasPermission(TorvitroPermission.Quota_Delete));
        }

        protected override Quota CreateModel()
        {
            PropertyViewModel property = _parent.Context.CurrentProperty;
            // A new quota starts at the property's current date plus its night check-in time and
            // ends six months later plus the night check-out time; a missing time adds zero. For a
            // current date D with check-in 14:00 and check-out 12:00, the range is D 14:00 to D
            // plus six months at 12:00.
            return new Quota
            {
                PropertyId = property.Id,
                Range =
                    new DateRange(
                    property.CurrentDate + property.Model.GetCheckinTime(StayChargeUnit.Night).GetValueOrDefault(),
                    property.CurrentDate.AddMonths(6) + property.Model.GetCheckoutTime(StayChargeUnit.Night).GetValueOrDefault()),
            };
        }
    }
}
