/*
 * Wraps a Quota for lists and pickers. Name and the active flag are edited through the model with
 * change notification, and DateRange is built once from the model's range. Hyperlink and Type
 * describe whether the quota is tied to a group booking or a company profile.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.Shared
{
  public sealed class QuotaSimpleViewModel : ViewModel<Quota>
  {
    private DateRangeViewModel _dateRange;

    public QuotaSimpleViewModel(Quota model)
    {
      UpdateModel(model);
    }

    public string DisplayName => $"{Name}: {DateRange}";

    public string Name
    {
      get { return Model.Name; }
      set
      {
        // Equal values return early, so no change notification fires.
        if (Model.Name == value)
        {
          return;
        }

        Model.Name = value;
        OnPropertyChanged("Name");
      }
    }

    public bool IsActive
    {
      get { return Model.IsActive; }
      set
      {
        if (Model.IsActive == value)
        {
          return;
        }

        Model.IsActive = value;
        OnPropertyChanged("IsActive");
      }
    }

    public string Hyperlink
    {
      get
      {
        string link = null;

        // A group booking takes priority over a company profile when both ids are set.
        if (Model.GroupBookingId.HasValue)
          link = HyperlinkGenerator.OpenGroupBooking(Model.GroupBookingId.Value);
        else if (Model.CompanyProfileId.HasValue)
          link = HyperlinkGenerator.OpenCompanyProfile(Model.CompanyProfileId.Value);

        // Without either link the plain name is shown; in the link the name is HTML-encoded.
        if (link != null)
          return $"<a href='{link}'>{System.Net.WebUtility.HtmlEncode(Model.Name)}</a>";

        return Model.Name;
      }
    }

    public DateRangeViewModel DateRange
    {
      get
      {
        // Created once from the model's range and cached.
        return _dateRange ?? (_dateRange = new DateRangeViewModel(Model.Range, null));
      }
    }

    public bool IsGroup()
    {
      return Model?.GroupBookingId != null;
    }

    public string GenericNo => Model?.GenericNo;

    public string Type
    {
      get
      {
        // Without a generic number the type is null even when an owner is set. With a generic
        // number, the company profile is checked first, so a quota with both ids reports
        // "CompanyProfile" here while Hyperlink links to the group booking.
        if (string.IsNullOrEmpty(GenericNo))
        {
          return null;
        }

        if (Model?.CompanyProfileId != null)
        {
          return "CompanyProfile";
        }

        if (Model?.GroupBookingId != null)
        {
          return "GroupBooking";
        }

        return null;
      }
    }

    public override string ToString()
    {
      return Name;
    }
  }
}
