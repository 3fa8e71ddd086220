/*
 * Wraps one ChannelRate for editing. Rate and package ids are shown both raw (RateId, PackageId)
 * and as dictionary view models (Rate, Package), which are looked up in Dictionaries on every
 * read, so they reflect the current ids. Each setter writes to the model and raises a change
 * notice only when the value differs. The external rate code maps the rate to the channel's own
 * code, and Id exposes the model's id for IHasId.
 */
namespace Torvitro.HMS.Desktop.ClientsModule.ExternalChannel
{
    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Entities.Channels;
    using Quirco.Common.Entities;

    public sealed class ChannelRateViewModel : ContextAwareViewModel<ChannelRate>, IHasId
    {
        public ChannelRateViewModel(ClientsModuleViewModelContext context, ChannelRate model)
            : base(context)
        {
            UpdateModel(model);
        }

        public ClientsModuleViewModelContext ClientsModuleViewModelContext => Context as ClientsModuleViewModelContext;

        public long RateId
        {
            get { return Model.RateId; }
            set
            {
                if (Model.RateId == value)
                {
                    return;
                }

                Model.RateId = value;
                OnPropertyChanged(() => RateId);
            }
        }

        public RateViewModel Rate
        {
            // Not cached: each read looks up the current RateId in the rate dictionary.
            get { return Dictionaries.Rate.Get(Model.RateId); }
            set
            {
                // Expects a non-null value; it compares value.Id and writes value.Model.Id.
                if (Model.RateId != value.Id)
                {
                    Model.RateId = value.Model.Id;
                    OnPropertyChanged(() => Rate);
                }
            }
        }

        public long? PackageId
        {
            get { return Model.PackageId; }
            set
            {
                if (Model.PackageId == value)
                {
                    return;
                }

                Model.PackageId = value;
                OnPropertyChanged(() => PackageId);
            }
        }

        public PackageViewModel Package
        {
            get
            {
                // Resolved from the dictionary on each read, using the nullable PackageId.
                return Dictionaries.Package.Get(Model.PackageId);
            }

            set
            {
                // With a null value this compares PackageId to null, so clearing an empty package
                // does nothing, while clearing a set one stores null.
                if (Model.PackageId == value?.Id)
                {
                    return;
                }

                Model.PackageId = value?.Model.Id;
                OnPropertyChanged(() => Package);
            }
        }

        public string ExternalRateCode
        {
            get
            {
                return Model.ExternalRateCode;
            }

            set
            {
                if (Model.ExternalRateCode == value)
                {
                    return;
                }

                Model.ExternalRateCode = value;
                OnPropertyChanged(() => ExternalRateCode);
            }
        }

        public long Id
        {
            get { return Model.Id; }
        }
    }
}
