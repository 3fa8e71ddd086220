/*
 * Wraps a channel quota-rate link entity for binding and supplies a display label. The rate is
 * exposed through a ChannelRateViewModel built on demand. Assigning a different rate wrapper
 * copies its entity and id into the model, while QuotaId and RateId write only the ids.
 * DisplayName reads the rate wrapper, so it builds that wrapper from Model.Rate on first use.
 */
using System.Text;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Channels;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Desktop.ClientsModule.ExternalChannel
{
    public sealed class ChannelQuotaRateViewModel : ContextAwareViewModel<ChannelQuotaRate>, IHasDisplayName
    {
        private ChannelRateViewModel _channelRateViewModel;

        public ChannelQuotaRateViewModel(
            ClientsModuleViewModelContext context, 
            ChannelQuotaRate model) : base(context)
        {
            UpdateModel(model);
        }

        public ClientsModuleViewModelContext ClientsModuleViewModelContext
        {
            get { return Context as ClientsModuleViewModelContext; }
        }

        public ChannelRateViewModel ChannelRateViewModel
        {
            // Built from Model.Rate on first read. After the setter stores null, the next read
            // builds a new wrapper from the current Model.Rate.
            get { return _channelRateViewModel ?? (_channelRateViewModel=new ChannelRateViewModel(ClientsModuleViewModelContext, Model.Rate)); }
            set
            {
                if (_channelRateViewModel == value)
                    return;
                _channelRateViewModel = value;
                if (_channelRateViewModel != null)
                {
                    Model.Rate = _channelRateViewModel.Model;
                    Model.RateId = _channelRateViewModel.Model.Id;
                }
                OnPropertyChanged("ChannelRateViewModel");
            }
        }


        public long QuotaId
        {
            get { return Model.QuotaId; }
            set
            {
                if (Model.QuotaId == value)
                    return;
                Model.QuotaId = value;
                OnPropertyChanged("QuotaId");
            }
        }

        public long RateId
        {
            get { return Model.RateId; }
            set
            {
                // Only the id changes here; Model.Rate and the cached rate wrapper keep pointing
                // at the previous rate.
                if (Model.RateId == value)
                    return;
                Model.RateId = value;
                OnPropertyChanged("RateId");
            }
        }

        public string DisplayName
        {
            get
            {
                var sb = new StringBuilder();
                // Example: rate code "BAR", rate name "Standard" and package "Breakfast" give
                // "(BAR) Standard, Breakfast". Without a package the text ends after the rate
                // name.
                sb.AppendFormat("({0}) {1}", ChannelRateViewModel.ExternalRateCode, ChannelRateViewModel.Rate.Name);
                if (ChannelRateViewModel.Package != null)
                    sb.AppendFormat(", {0}", ChannelRateViewModel.Package.Name); 
                return sb.ToString();
            }
        }
    }
}
