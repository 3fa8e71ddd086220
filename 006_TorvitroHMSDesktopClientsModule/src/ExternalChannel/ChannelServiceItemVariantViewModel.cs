/*
 * Wraps one ChannelServiceItemVariant, linking a service item variant id to the channel's external
 * id. Both setters write to the model and skip unchanged values. The variant and its owning
 * service item are not stored; they are found on each read by scanning every service item in
 * Dictionaries.ServiceItem.
 */
namespace Torvitro.HMS.Desktop.ClientsModule.ExternalChannel
{
    using System.Linq;

    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Entities.Channels;

    public sealed class ChannelServiceItemVariantViewModel : ContextAwareViewModel<ChannelServiceItemVariant>
    {
        public ChannelServiceItemVariantViewModel(ClientsModuleViewModelContext context, ChannelServiceItemVariant model)
            : base(context)
        {
            UpdateModel(model);
        }

        public ClientsModuleViewModelContext ClientsModuleViewModelContext
            => Context as ClientsModuleViewModelContext;

        public string ExternalId
        {
            get
            {
                return Model.ExternalId;
            }

            set
            {
                if (Model.ExternalId == value)
                {
                    return;
                }

                Model.ExternalId = value;
                OnPropertyChanged(() => ExternalId);
            }
        }

        public long ServiceItemVariantId
        {
            get
            {
                return Model.ServiceItemVariantId;
            }

            set
            {
                if (Model.ServiceItemVariantId == value)
                {
                    return;
                }

                Model.ServiceItemVariantId = value;
                OnPropertyChanged(() => ServiceItemVariantId);
            }
        }

        /// <summary>
        /// Flattens the variants of all service items and returns the first whose Id matches
        /// ServiceItemVariantId, or null if none does.
        /// </summary>
        public ServiceItemVariantViewModel ServiceItemVariant
            =>
            Dictionaries.ServiceItem.SelectMany(si => si.ServiceVariants).FirstOrDefault(sv => sv.Id == ServiceItemVariantId);

        /// <summary>
        /// Returns the first service item that owns a variant with this id, or null; it scans the
        /// same dictionary as ServiceItemVariant.
        /// </summary>
        public ServiceItemViewModel ServiceItem
            =>
            Dictionaries.ServiceItem.FirstOrDefault(si => si.ServiceVariants.Any(sv => sv.Id == ServiceItemVariantId));
    }
}
