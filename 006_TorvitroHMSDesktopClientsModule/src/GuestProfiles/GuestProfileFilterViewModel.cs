/*
 * Holds the guest-list search criteria in a GuestProfileFilter model and exposes them as bindable
 * properties whose setters write straight into that model. Each setter raises change notification
 * only when the value actually changes. A list view model reads Model when it queries, so every
 * edit here lands in the query without any copying. ResetFilter restores the defaults, including a
 * record limit taken from configuration, and clears the tag selection. Letter tabs for filtering
 * by first letter are built lazily and rebuilt when the UI language changes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Configuration;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
	public sealed class GuestProfileFilterViewModel : ContextAwareViewModel<GuestProfileFilter>, ISearchFilterViewModel
	{
		#region Свойства и поля

        private CompanyProfileViewModel _companyProfileViewModel;
	    private TagsFilterViewModel _tags;

		/// <summary>
		/// Модель Tags
		/// </summary>
		
		public TagsFilterViewModel Tags
		{
			// Created on first access; the callback writes the chosen tag ids into Model.TagIds,
			// and the tag list is limited to tags for GuestProfile.
			get { return _tags ?? (_tags = new TagsFilterViewModel(Context, t => Model.TagIds = t, new[] { typeof(GuestProfile) })); }
		}

		/// <summary>
		/// Количество записей
		/// </summary>
		public int? RecordCount
		{
			get { return Model.Limit; }
			set
			{
				if (Model.Limit == value) return;

				Model.Limit = value;
				OnPropertyChanged();
			}
		}
		
		/// <summary>
		/// Включен ли нечеткий поиск
		/// </summary>
		public bool FuzzySearch
		{
			get { return Model.FuzzySearch; }
			set
			{
				if (Model.FuzzySearch == value) return;

				Model.FuzzySearch = value;
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// Строка поиска для получения списка гостей
		/// </summary>

	    public string Query
	    {
	        get { return Model.Query; }
	        set
	        {
				if (Model.Query == value) 
					return;
				
				Model.Query = value;
				OnPropertyChanged();
	        }
	    }

	    public bool FindMatchingProfiles
	    {
	        get { return Model.FindMatchingProfiles; }
	        set
	        {
	            if (Model.FindMatchingProfiles == value)
	                return;

	            Model.FindMatchingProfiles = value;
	            OnPropertyChanged();
	        }
	    }

	    /// <summary>
		/// Модель компанейского профиля
		/// </summary>
        public CompanyProfileViewModel CompanyProfileViewModel
		{
            get { return _companyProfileViewModel; }
			set
			{
                // Compares by reference, so a different view model wrapping the same company still
                // counts as a change.
                if (ReferenceEquals(_companyProfileViewModel, value))
					return;

                _companyProfileViewModel = value;
                // Keeps the model's company id in step with the selected view model; a null view
                // model stores a null id.
                Model.CompanyProfileId = value == null ? (long?) null : value.Model.Id;
				OnPropertyChanged();
			}
		}
		
		/// <summary>
		/// Включать закрытые профили
		/// </summary>
		public bool ShowClosed
		{
			get { return Model.IncludeClosed; }
			set
			{
				if (Model.IncludeClosed == value)
					return;

				Model.IncludeClosed = value;
				OnPropertyChanged();
			}
		}

		#endregion

        public GuestProfileFilterViewModel([NotNull] ViewModelContext context)
            : base(context)
        {
            var filter = new GuestProfileFilter();
            // The model must be set before anything reads the properties, since every getter goes
            // through Model.
            UpdateModel(filter);
            // Rebuilds the letter tabs whenever the UI language changes; the language code passed
            // in is not used by the rebuild.
            context.EventAggregator.GetEvent<UILanguageChanged>().Subscribe(InitialAlphabetChars);
        }

		public void ResetFilter()
		{
			Query = null;
            CompanyProfileViewModel = null;
			ShowClosed = false;
            FuzzySearch = false;
            FindMatchingProfiles = false;
            // Cleared first so that a missing or empty setting leaves no limit; a non-numeric
            // setting makes int.Parse throw.
            RecordCount = null;

            var countParam = ConfigurationManager.Get<string>("GuestsListRecordsLimit");
            if (!string.IsNullOrEmpty(countParam))
            {
                RecordCount = int.Parse(countParam);
            }

			Tags.ResetFilter();
		}

		#region AlphabetChars, FirstLetter

		private ObservableCollection<AlphabetTab> _alphabetChars;

		public ObservableCollection<AlphabetTab> AlphabetChars
		{
			get
			{
                if (_alphabetChars == null)
                {
                    InitialAlphabetChars();
                }
                return _alphabetChars;
			}
		}

        /// <summary>
        /// Replaces the collection instead of clearing it, then raises AlphabetChars so bindings
        /// pick up the new instance.
        /// </summary>
        private void InitialAlphabetChars(string cultureInfoCode = null)
        {
            _alphabetChars = new ObservableCollection<AlphabetTab>();
            _alphabetChars.Add(new AlphabetTab { Letter = null, Title = "All".Loc() });

            // Spans the code points from the localized first letter to the localized last one,
            // inclusive; with A and Z that is 65 to 90, giving 26 tabs after the All tab, whose
            // null Letter means no letter filter.
            foreach (var c in Enumerable.Range((int)"A".Loc()[0], ("Z".Loc()[0] - "A".Loc()[0]) + 1).Select(i => new AlphabetTab { Letter = ((char)i).ToString(), Title = ((char)i).ToString() }))
            {
                _alphabetChars.Add(c);
            }

            OnPropertyChanged("AlphabetChars");
        }

		public string FirstLetter
		{
			get { return Model.FirstLetter; }
			set
			{
				if (Model.FirstLetter == value)
					return;

				Model.FirstLetter = value;
				OnPropertyChanged();
			}
		}
		#endregion

	}

	public class AlphabetTab
	{
		public string Letter
		{
			get; set;
		}

		public string Title
		{
			get; set;
		}

        public AlphabetTab()
		{
		}
	}
}
