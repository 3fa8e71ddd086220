/*
 * Builds a ClientsModuleViewModelContext from a BookingModuleViewModelContext, so clients-module
 * view models can run from the booking module using the same services. The arguments are
 * positional and must stay in the constructor's parameter order.
 */
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Security;

namespace Torvitro.HMS.Desktop.ClientsModule
{
    public static class ClientsModuleViewModelContextMixin
    {
        public static ClientsModuleViewModelContext ToClientsModuleViewModelContext(this BookingModuleViewModelContext context)
        {
            // Each call returns a new context. The explicit cast throws InvalidCastException when
            // ClientContext does not implement IClientSecurityContext.
            return new ClientsModuleViewModelContext(
                context.Dictionaries,
                context.TaskManager,
                (IClientSecurityContext)context.ClientContext,
                context.EventAggregator,
                context.RegionManager,
                context.NotificationsManager,
                context.ModalDialogService,
                context.HyperlinkManager,
                context.ClientService,
                context.FolioService,
                context.InfrastructureService,
                context.ChannelService,
                context.ConfigurationProvider,
                context.ReportFactory,
                context.PaymentProcessorFactory,
                context.LoyaltyService,
                context.FileStorageService,
                context.AvailabilityService,
                context.ClientsConfiguration,
                context.Container,
                context.ResponsiblePersonSource);
        }
    }
}
