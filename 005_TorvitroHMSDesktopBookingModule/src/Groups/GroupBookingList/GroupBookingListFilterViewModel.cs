/*
 * Holds the search filter for the group booking list and edits a GroupBookingFilter model
 * directly. The Statuses collection feeds its additions and removals into Model.Statuses through
 * callbacks that skip duplicates. ResetFilter restores the default query, statuses and current
 * property, and Tags writes the chosen tag ids into the model through a callback.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList
{
	public sealed class GroupBookingListFilterViewModel : DictionariesAwareViewModel<GroupBookingFilter>, ISearchFilterViewModel
	{
		private readonly ViewModelContext _context;

		public GroupBookingListFilterViewModel(GroupBookingFilter model, ViewModelContext context) : base(context.Dictionaries)
		{
			_context = context;
			UpdateModel(model);
		}

		public Infrastructure.Dictionaries.ViewModels.PropertyViewModel Property
		{
			get { return Dictionaries.Property.Get(Model.PropertyId); }
			set
			{
				// A null property maps to id 0, and change notification is raised only when the id
				// actually differs.
				if (Model.PropertyId != (value?.Model.Id ?? 0))
				{
					Model.PropertyId = value?.Model.Id ?? 0;
					OnPropertyChanged(nameof(Property));
				}
			}
		}

		public string Query
		{
			get
			{
				return Model.Query;
			}
			set
			{
				// Unlike Property, this setter raises change notification even when the value is
				// unchanged.
				Model.Query = value;
				OnPropertyChanged(nameof(Query));
			}
		}

		private ObservableCollectionEx<GroupBookingStatus> _statuses;

		public ObservableCollectionEx<GroupBookingStatus> Statuses
		{
			get
			{
				if (_statuses == null)
				{
					// Model.Statuses is created here if missing, so the add and remove callbacks
					// always have a list to work on.
					if (Model.Statuses == null)
						Model.Statuses = new List<GroupBookingStatus>();

					_statuses = new ObservableCollectionEx<GroupBookingStatus>(StatusAddAction, StatusRemoveAction);
					_statuses.FinishInitialization();
				}
				return _statuses;
			}
		}

		private void StatusRemoveAction(GroupBookingStatus obj)
		{
			if(Model.Statuses.Contains(obj))
				Model.Statuses.Remove(obj);
		}

		private void StatusAddAction(GroupBookingStatus obj)
		{
			if (!Model.Statuses.Contains(obj))
				Model.Statuses.Add(obj);
		}

		public void ResetFilter()
		{
			Query = string.Empty;

			Statuses.RemoveAll();
			// The default statuses are New, Confirmed and InHouse. StatusAddAction keeps
			// Model.Statuses free of duplicates if any of them is already present.
			Statuses.Add(GroupBookingStatus.New);
			Statuses.Add(GroupBookingStatus.Confirmed);
			Statuses.Add(GroupBookingStatus.InHouse);

			// The property id is written to the model directly, bypassing the Property setter, so
			// the notification has to be raised by hand.
			Model.PropertyId = _context.SecurityContext.CurrentPropertyId;
			OnPropertyChanged(nameof(Property));
		}

		private TagsFilterViewModel _tags;

		public TagsFilterViewModel Tags
		{
			get
			{
				// The tags filter is limited to tags that apply to GroupBooking, and each change
				// replaces Model.TagIds.
				return _tags ??
					   (_tags = new TagsFilterViewModel(_context, t => Model.TagIds = t, new[] { typeof(GroupBooking) }));
			}
		}
	}
}
