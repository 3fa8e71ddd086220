using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Availability
{
    /// <summary>
    /// Availability of a resource (a service, a room type) over the intervals of a stay, for the
    /// quantity asked for.
    /// </summary>
    public class AvailabilityViewModel : ContextAwareViewModel<DiscreteAvailabilityModel>
    {
        public AvailabilityViewModel(ViewModelContext context, DiscreteAvailabilityModel model, decimal quantity)
            : base(context)
        {
            Quantity = quantity;
            UpdateModel(model);
        }

        public decimal Quantity { get; }
    }
}
