/*
 * Backs a guest profile search box. Each search copies the text into GuestProfileFilter and
 * returns an operation whose task fetches matching guest profiles from the client service; only
 * GuestProfileDto results pass through to the list. The picked profile is held in
 * SelectedGuestProfile, and its full name serves as the summary text.
 */
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.WPF.Behaviours;

namespace Torvitro.HMS.Desktop.Common.Booking.Shared
{
  public class GuestProfileSelectorViewModel : ViewModel
  {
    private readonly IClientServiceAsync _clientService;

    private GuestProfileFilter _guestProfileFilter;

    private GuestProfileDto _selectedGuestProfile;

    private AutoCompleteBoxItemsViewModel _searchViewModel;

    public GuestProfileSelectorViewModel(IClientServiceAsync clientService,
      ViewModelContext context)
    {
      _clientService = clientService;
      Context = context;
    }

    public ViewModelContext Context { get; }

    public string FilterInfoString
    {
      get
      {
        // Returns an empty string, not null, when nothing is selected.
        if (SelectedGuestProfile == null)
          return "";
        return SelectedGuestProfile.FullName;
      }
    }

    public GuestProfileFilter GuestProfileFilter
    {
      get
      {
        return _guestProfileFilter ?? (_guestProfileFilter = new GuestProfileFilter());
      }
    }

    public AutoCompleteBoxItemsViewModel SearchViewModel
    {
      get
      {
        return _searchViewModel ?? (_searchViewModel =
                 new AutoCompleteBoxItemsViewModel(Context.TaskManager,
                   searchString =>
                   {
                     // The filter object is kept between searches and only Query changes here, so
                     // any other criteria set on it persist.
                     GuestProfileFilter.Query = searchString;
                     // The task is created but not started here; when it runs, it blocks on the
                     // async call's Result and returns the profiles as they are.
                     return new Operation<IEnumerable>("Загрузка профилей гостей",
                       new Task<IEnumerable>(() => _clientService.GetGuestProfilesDtosByFilterAsync(GuestProfileFilter).Result),
                       false);
                   }, false,
                   true,
                   models => models.OfType<GuestProfileDto>()));
      }
    }

    public GuestProfileDto SelectedGuestProfile
    {
      get { return _selectedGuestProfile; }
      set
      {
        _selectedGuestProfile = value;
        OnPropertyChanged("SelectedGuestProfile");
      }
    }
  }
}
