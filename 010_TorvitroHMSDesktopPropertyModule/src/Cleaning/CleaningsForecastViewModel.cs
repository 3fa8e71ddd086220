/*
 * Loads the read-only cleaning forecast from the property service and shows it as a list with a
 * summary. The list can be narrowed by a room-type tag and by root locations. GetAllTask builds
 * each request from the current filters, and OnDataLoaded rebuilds the summary. A new tag filter
 * reloads at once, while location changes go through a one-second timer so that a burst of changes
 * causes one forced refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Common.Booking.Availability.Filter;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.Cleaning.Forecast;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public class CleaningsForecastViewModel : ListViewModelCollection<CleaningForecastViewModel, CleaningForecastModel>
	{
		private readonly IPropertyServiceAsync _propertyService;
		/// <summary>
		/// One-shot debounce timer: each location change restarts it, and its tick refreshes once
		/// and then stops it.
		/// </summary>
		private readonly DispatcherTimer _refreshTimer;
		private bool _forceInvalidation;
		private ForecastSummaryViewModel _summary;

		public CleaningsForecastViewModel(ViewModelContext context, IPropertyServiceAsync propertyService, bool forceModelReloadOnActivation = true)
			: base(context, forceModelReloadOnActivation)
		{
			_propertyService = propertyService;

			_refreshTimer = new DispatcherTimer();
			_refreshTimer.Stop();
			_refreshTimer.Tick += this.RefreshItems;
			_refreshTimer.Interval = TimeSpan.FromSeconds(1);
		}

		private void RefreshItems(object sender, EventArgs e)
		{
			// Stopping the timer afterwards makes this run once per pause rather than every
			// second.
			this.Refresh(force: true);

			_refreshTimer.Stop();
		}

		protected override CleaningForecastViewModel BuildViewModel(CleaningForecastModel model)
		{
			return new CleaningForecastViewModel(model, this.Dictionaries);
		}

		protected override CleaningForecastModel CreateModel()
		{
			return new CleaningForecastModel();
		}

		protected override Operation<List<CleaningForecastModel>> GetAllTask()
		{
			// Stays null when no filter is chosen or the chosen item carries no tag, as with the
			// All entry, so the request is not narrowed by room type.
			long[] roomTypeTagIds = null;
			if (this.AvailFilter!=null)
			{
				TagViewModel roomTypeTag = this.AvailFilter.Tag as TagViewModel;
				if (roomTypeTag != null)
				{
					roomTypeTagIds = new long[] {roomTypeTag.Id};
				}
			}
			// Location ids come from the list handed to the Locations collection; before that
			// collection is first read, the list is null and an empty array is sent.
			return new Operation<List<CleaningForecastModel>>(
				"Loading cleaning forecast".Loc(),
				_propertyService.GetCleaningForecastAsync(new CleaningForecastRequest()
				{
					ForceInvalidation = _forceInvalidation,
					RoomTypeTagIds = roomTypeTagIds,
                    LocationIds = _locationsIds?.ToArray() ?? new long[0] 
				}),
				false);
		}

		protected override Operation<List<CleaningForecastModel>> SaveTask()
		{
			// The forecast is read-only, so saving is never supported.
			throw new NotImplementedException();
		}

		public override NamedCommand CmdSave
		{
			get
			{
				return null;
			}
		}

		protected override void OnDataLoaded(ICollection<CleaningForecastModel> sourceCollection)
		{
			base.OnDataLoaded(sourceCollection);

			// An empty result clears the summary instead of building one over no rows.
			if (!sourceCollection.Any())
			{
				this.Summary = null;
			}
			else
			{
				this.Summary = new ForecastSummaryViewModel(sourceCollection, this.Dictionaries);
			}
		}

		public ForecastSummaryViewModel Summary
		{
			get { return _summary; }
			set
			{
				_summary = value;
				OnPropertyChanged(() => Summary);
			}
		}

		private AvailabilityFilterItem _availFilter;
		public AvailabilityFilterItem AvailFilter
		{
			get { return _availFilter; }
			set
			{
				_availFilter = value;
				OnPropertyChanged(() => AvailFilter);
				// Any assignment reloads the forecast with the new tag filter.
				Refresh(true);
			}
		}

		private List<AvailabilityFilterItem> _availFilterItems;
		public List<AvailabilityFilterItem> AvailFilterItems
		{
			get
			{
				if (_availFilterItems == null)
				{
					long roomTypeEntity =
						DictionaryRegistryHelper.GetEntityTypeForEntity<RoomType>(Context.Dictionaries.EntityType)?.Id
						?? 0;
		
					// Takes the first active Rooms tag group that is linked to the room-type
					// entity and is either open to all departments or lists the current user's
					// department.
					TagGroupViewModel roomTypeFilter =
						Context.Dictionaries.TagGroup.FirstOrDefault(tg => ((tg.TagGroupType == TagGroupType.Rooms && tg.IsActive)&&
								tg.TagGroupEntityTypes.Any(tgt => tgt.EntityTypeId == roomTypeEntity))&&(tg.Departments==null || !tg.Departments.Any()||tg.Departments.Any(d => d.Id == Context.SecurityContext.CurrentPrincipal.UserProfile.DepartmentId)));
                  
					if (roomTypeFilter?.AllTags != null)
					{

						if (roomTypeFilter.AllTags.Any(t => t.IsActive))
						{

							// Only active tags become items, titled by their code; with no active
							// tags the list stays null, and the search repeats on the next read.
							_availFilterItems = new List<AvailabilityFilterItem>(
								roomTypeFilter.AllTags.Where(t => t.IsActive)
									.Select(t => new AvailabilityFilterItem()
									{
										Title = t.Code,
										Tag = t
									}));
							// The untagged All item goes first as the default choice.
							_availFilter = new AvailabilityFilterItem()
							{
								Title = "All".Loc()
							};
							_availFilterItems.Insert(0, _availFilter);

							// A tag whose id appears as /id/ in the user's serialized tags
							// preselects its item; the backing field is set directly, so no
							// notification or refresh happens here.
							TagViewModel presetFilter =
								roomTypeFilter.AllTags.FirstOrDefault(
									t => ((QuircoPrincipal)Context.SecurityContext.CurrentPrincipal).User.SerializedTags?.Contains($"/{t.Id}/")==true);

							if (presetFilter != null)
							{
								_availFilter =
									_availFilterItems.FirstOrDefault(f => f.Tag == presetFilter) ?? _availFilter;
							}
						}
					}
				}

				return _availFilterItems;
			}
		}

		private IdCollection<long, LocationViewModel> _locations;
		private List<long> _locationsIds;

		public IdCollection<long, LocationViewModel> Locations
		{
			get
			{
				if (_locations == null)
				{
					if (_locationsIds == null)
					{
						_locationsIds = new List<long>();
					}

					var rootLocati = Context.Dictionaries.Location.GetAllActive().Where(l => !l.ParentLocationId.HasValue);
					// The collection receives _locationsIds, the same list GetAllTask sends, and
					// resolves ids back to active root locations through the dictionary.
					_locations = new IdCollection<long, LocationViewModel>(rootLocati, _locationsIds,
						a => a.Id, id => Context.Dictionaries.Location.Get(id));
					_locations.SelectionChanged += OnLocationChanged;
				}

				return _locations;
			}
		}

		private void OnLocationChanged(object sender, EventArgs e)
		{
			// Stopping before starting restarts the full interval, so the refresh waits until
			// changes pause.
			_refreshTimer.Stop();
			_refreshTimer.Start();
		}
	}
}
