/*
 * A display wrapper for a Service that is read-only except for Notes, which writes back to the
 * model. The variant and the type label are looked up lazily and cached.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Services {
  using System;
  using System.Linq;

  using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
  using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
  using Torvitro.HMS.Entities;
  using Torvitro.HMS.Entities.Shared;

  using Quirco.SimpleLocalizer;

  public class ServiceViewModel: ContextAwareViewModel<Service> {
    private ServiceItemVariantViewModel _serviceVariant;
    private string _serviceType;

    public ServiceViewModel(ViewModelContext context, Service model) : base(context) {
      UpdateModel(model);
    }

    /// <summary>
    /// The result is cached only when found: a null result makes the next read repeat the search.
    /// </summary>
    public ServiceItemVariantViewModel ServiceVariant => _serviceVariant ?? (_serviceVariant = GetServiceItemVariant());

    private ServiceItemVariantViewModel GetServiceItemVariant() {
      // Searches every variant of every active service item for the model's variant id, skipping
      // items that have no variant list.
      return Context.Dictionaries.ServiceItem.GetAllActive().Where(s => s.ServiceVariants != null).SelectMany(s => s.ServiceVariants)
        .FirstOrDefault(sv => sv.Id == Model.ServiceItemVariantId);
    }

    public decimal Quantity => Model.Count;
    public DateTime Date => Model.SupplementDateTime;

    public string Notes {
      get { return Model.Notes; }
      set {
        Model.Notes = value;
        OnPropertyChanged(() => Notes);
      }
    }

    /// <summary>
    /// Services tied to a lodging reservation get the lodging label and all others the common
    /// label; the localized text is kept after the first read.
    /// </summary>
    public string ServiceType => _serviceType ?? (_serviceType = Model.LodgingReservationId == null ? "Common events".Loc() : "Events in lodgings".Loc());
    /// <summary>
    /// A new view model is built on each read.
    /// </summary>
    public DateRangeViewModel Interval => new DateRangeViewModel(new DateRange(Model.StartDateTime, Model.EndDateTime));
    public MoneyViewModel Price => new MoneyViewModel(Dictionaries, Model.LocalCurrencyAmount, Model.LocalCurrencyId);
  }
}
