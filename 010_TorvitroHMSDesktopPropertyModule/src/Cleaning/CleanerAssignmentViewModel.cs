/*
 * Represents one user as a cleaner in the assignment list. On every read, it derives that
 * cleaner's assignments and point total from the shared list view model. Any change to the
 * cleaner's selected assignments makes the list's assign command re-check whether it can run.
 * Update clears the selection and announces the new totals after the shared list changes.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public sealed class CleanerAssignmentViewModel : ViewModel<User>, IHasDisplayName
	{
		public readonly CleaningAssignmentsListViewModel _data;
		private readonly UserViewModel _user;
		
		public UserViewModel User
		{
			get
			{
				return _user;
			}
		}

		public decimal TotalPoints
		{
			// Missing points count as zero, so points of 1.5, null and 2 give 3.5.
			get { return Assignments.Sum(assignment => assignment.CleaningPoints ?? 0); }
		}

		public IEnumerable<CleaningAssignmentViewModel> Assignments
		{
			get
			{
				// The list is filtered afresh and copied on every read, so bindings only see
				// changes once Update raises Assignments.
				return _data.Where(a => a.AssignedUserId == User.Id).ToList();
			}
		}

		private ObservableCollection<CleaningAssignmentViewModel> _selectedAssignments;

		public ObservableCollection<CleaningAssignmentViewModel> SelectedAssignments
		{
			get
			{
				// ReSharper disable once InvertIf
				if (_selectedAssignments == null)
				{
					_selectedAssignments = new ObservableCollection<CleaningAssignmentViewModel>();
					// The handler is attached when the collection is first created, so every later
					// add, remove or clear reaches it.
					_selectedAssignments.CollectionChanged += this.OnSelectedAssignmentsChanged;
				}

				return _selectedAssignments;
			}
		}

		private void OnSelectedAssignmentsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (_data != null)
			{
				_data.CmdAssignCleaner.RaiseCanExecuteChanged();
			}
		}

		public CleanerAssignmentViewModel(UserViewModel user, CleaningAssignmentsListViewModel data)
		{
			UpdateModel(user.Model);
			_user = user;
			_data = data;
		}

		public string DisplayName
		{
			get { return User.FullName; }
		}

		public void Update()
		{
			SelectedAssignments.Clear();
			this.OnPropertyChanged("TotalPoints");
			this.OnPropertyChanged("Assignments");
		}
	}
}
