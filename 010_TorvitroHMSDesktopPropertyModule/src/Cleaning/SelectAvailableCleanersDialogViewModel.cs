/*
 * Confirmation dialog view model that offers a set of cleaners and starts with every offered
 * cleaner selected. The offered and selected cleaners live in separate collections, so removing a
 * cleaner from the selection leaves the offered list unchanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Quirco.Common.Mvvm.Dialogs;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public class SelectAvailableCleanersDialogViewModel : ConfirmDialogViewModel
	{
		public SelectAvailableCleanersDialogViewModel(string title, string message, string btnOkText, string btnCancelText, IEnumerable<CleanerAssignmentViewModel> availableCleaners)
			: base(title, message, btnOkText, btnCancelText)
		{
			// Each cleaner is added to both collections, so the selection starts out equal to the
			// offered list.
			foreach (var cleaner in availableCleaners)
			{
				AvailableCleaners.Add(cleaner);
				SelectedCleaners.Add(cleaner);
			}
		}

		private ObservableCollection<CleanerAssignmentViewModel> _selectedCleaners;
		/// <summary>
		/// The collection is created on first access, which is why the constructor can add to it
		/// before anything else has touched it.
		/// </summary>
		public ObservableCollection<CleanerAssignmentViewModel> SelectedCleaners
		{
			get
			{
				// ReSharper disable once InvertIf
				if (_selectedCleaners == null)
				{
					_selectedCleaners = new ObservableCollection<CleanerAssignmentViewModel>();
				}

				return _selectedCleaners;
			}
		}

		private ObservableCollection<CleanerAssignmentViewModel> _availableCleaners;
		public ObservableCollection<CleanerAssignmentViewModel> AvailableCleaners
		{
			get
			{
				// ReSharper disable once InvertIf
				if (_availableCleaners == null)
				{
					_availableCleaners = new ObservableCollection<CleanerAssignmentViewModel>();
				}

				return _availableCleaners;
			}
		}

	}
}
