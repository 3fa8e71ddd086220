/*
 * Wraps a channel booking source entity for binding. ExternalId and CompanyComissionId write
 * straight to the entity and raise a change notification only when the value differs. The
 * commission and its company profile are exposed as view models that are built lazily from the
 * entity's navigation properties and cached in fields. Choosing a commission writes both its id
 * and the entity returned by the model map back to the entity. It then drops the cached wrapper,
 * so the next read rebuilds it.
 */
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Channels;
using Quirco.Common.Infrastructure;

namespace Torvitro.HMS.Desktop.ClientsModule.ExternalChannel
{
    public sealed class ChannelBookingSourceViewModel : ContextAwareViewModel<ChannelBookingSource>
    {
        /// <summary>
        /// Used only by the CompanyComission setter, to obtain the commission entity that is stored
        /// on the model.
        /// </summary>
        private readonly ModelMap _modelMap;
        private Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles.CompanyComissionViewModel _companyComission;
        /// <summary>
        /// Cached separately from the commission wrapper. Replacing the commission does not clear
        /// it, so it keeps the earlier profile until it is set here.
        /// </summary>
        private Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles.CompanyProfileViewModel _account;

        public ChannelBookingSourceViewModel(
            ClientsModuleViewModelContext context, 
            ChannelBookingSource model, 
            ModelMap modelMap) 
            : base(context)
        {
            _modelMap = modelMap;
            UpdateModel(model);
        }

        public ClientsModuleViewModelContext ClientsModuleViewModelContext
        {
            get { return Context as ClientsModuleViewModelContext; }
        }

        public string ExternalId
        {
            get { return Model.ExternalId; }
            set
            {
                if (Model.ExternalId == value)
                    return;
                Model.ExternalId = value;
                OnPropertyChanged("ExternalId");
            }
        }

        public long CompanyComissionId
        {
            get { return Model.CompanyComissionId; }
            set
            {
                if (Model.CompanyComissionId == value)
                    return;
                Model.CompanyComissionId = value;
                OnPropertyChanged("CompanyComissionId");
            }
        }

        public CompanyComissionViewModel CompanyComission
        {
            get
            {
                // The wrapper is created on first read and cached; the setter drops it, so the next
                // read wraps the new commission.
                if (_companyComission == null && Model.CompanyComission != null)
                    _companyComission = new CompanyComissionViewModel(Context, Model.CompanyComission);
                return _companyComission;
            }
            set
            {
                // A null value leaves the model's id and reference untouched but still raises the
                // change notification.
                if (value != null)
                {
                    Model.CompanyComissionId = value.Model.Id;
                    // The id is copied from the chosen wrapper's entity, while the stored
                    // reference comes from the model map rather than from value.Model itself.
                    Model.CompanyComission = _modelMap.ResolveReference(value.Model, null);
                    _companyComission = null;
                }
                OnPropertyChanged("CompanyComission");
            }
        }

        public CompanyProfileViewModel Account
        {
            get
            {
                if (_account == null && Model.CompanyComission != null && Model.CompanyComission.CompanyProfile != null)
                    _account = new CompanyProfileViewModel(ClientsModuleViewModelContext, Model.CompanyComission.CompanyProfile, false);
                return _account;
            }
            // Changes only the cached wrapper; the entity's commission and profile are not
            // touched.
            set
            {
                if (_account == value)
                    return;
                _account = value;
                OnPropertyChanged("Account");
            }
        }

    }
}
