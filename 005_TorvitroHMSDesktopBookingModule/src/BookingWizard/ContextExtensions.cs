/*
 * Builds a clients module context from a booking module context by handing the booking context
 * itself and its services and configuration to the clients context constructor.
 */
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.Common.Booking;

namespace Torvitro.HMS.Desktop.BookingModule.BookingWizard
{
    public static class ContextExtensions
    {
        /// <summary>
        /// A null context throws NullReferenceException on the first property read, before the
        /// constructor runs.
        /// </summary>
        public static ClientsModuleViewModelContext ToClientModuleContext(this BookingModuleViewModelContext context)
            => new ClientsModuleViewModelContext(context, context.ClientService, context.FolioService,
                context.InfrastructureService, context.ChannelService, context.ConfigurationProvider,
                context.ReportFactory, context.PaymentProcessorFactory, context.LoyaltyService, context.FileStorageService,
                context.AvailabilityService, context.ClientsConfiguration, context.Container, context.ResponsiblePersonSource);
    }
}
