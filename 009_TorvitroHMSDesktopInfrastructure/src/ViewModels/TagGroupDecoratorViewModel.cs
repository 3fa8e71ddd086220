/*
 * Wraps one tag group for a selection control. It offers the group's active tags in sort order,
 * plus a selection seeded from the tag ids passed in. Both lists are built once, on first read.
 * SelectedTag maps single-value bindings onto the first entry of SelectedTags.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
	public sealed class TagGroupDecoratorViewModel : ViewModel
	{
		/// <summary>
		/// Read only when SelectedTags is first built; later changes to the sequence have no
		/// effect.
		/// </summary>
		private readonly IEnumerable<long> _tagIds;
		private ObservableCollection<TagViewModel> _allTags;
		private ObservableCollection<TagViewModel> _selectedTags;

		public TagGroupDecoratorViewModel(TagGroupViewModel tagGroupViewModel, DictionaryRegistry dictionaryRegistry, IEnumerable<long> tagIds)
		{
			TagGroupViewModel = tagGroupViewModel;
			Dictionaries = dictionaryRegistry;
			_tagIds = tagIds;
		}

		public DictionaryRegistry Dictionaries { get; }

		public bool IsMultipleChoiceAllowed
		{
			get { return TagGroupViewModel.IsMultipleChoiceAllowed; }
		}

		public bool IsVisible { get; set; }

		public TagGroupViewModel TagGroupViewModel { get; }

		#region MVVMs

		public ObservableCollection<TagViewModel> AllTags
		{
			get
			{
				if (_allTags == null)
				{
					_allTags = new ObservableCollection<TagViewModel>();
					// Only active tags of this group are listed, ordered by SortOrder, so a
					// preselected tag that is inactive appears in SelectedTags but not here.
					foreach (TagViewModel t in Dictionaries.Tag.GetAllActive().Where(t => t.TagGroupId == TagGroupViewModel.Id).OrderBy(t => t.SortOrder))
					{
						_allTags.Add(t);
					}
				}
				return _allTags;
			}
		}

		public TagViewModel SelectedTag
		{
			get { return SelectedTags.FirstOrDefault(); }
			set
			{
				// Assigning the current first entry does nothing. Assigning null while the list is
				// empty also does nothing, because both sides are null.
				if (Equals(SelectedTags.FirstOrDefault(), value))
					return;

				// Example: the selection is [A, B] and the group is single-choice; setting C
				// leaves [C]. With multiple choice allowed, setting C leaves [C, B].
				if (SelectedTags.Count == 0)
					SelectedTags.Add(value);
				else if (SelectedTags.Count > 1 && !IsMultipleChoiceAllowed)
				{
					SelectedTags.Clear();
					SelectedTags.Add(value);
				}
				else
					SelectedTags[0] = value;

				OnPropertyChanged("SelectedTag");
			}
		}

		public ObservableCollection<TagViewModel> SelectedTags
		{
			get
			{
				if (_selectedTags == null)
				{
					_selectedTags = new ObservableCollection<TagViewModel>();
					// Draws from the full Tag dictionary, not only active tags. It keeps tags of
					// this group whose id appears in the ids given to the constructor; ids from
					// other groups are ignored.
					foreach (TagViewModel t in Dictionaries.Tag.Where(t => t.TagGroupId == TagGroupViewModel.Id && _tagIds.Contains(t.Id)))
					{
						_selectedTags.Add(t);
					}
				}
				return _selectedTags;
			}
		}

		#endregion
	};
}
