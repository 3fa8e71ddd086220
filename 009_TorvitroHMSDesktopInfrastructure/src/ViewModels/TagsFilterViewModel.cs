/*
 * Tag filter for searches over one or more entity types. The constructor checks that every bound
 * type has an EntityType row with a matching name. It builds a tree of tag groups linked to those
 * entity types, with their tags beneath them. Tag nodes selected in the tree are mirrored into
 * TagIds through the selection collection's add and remove callbacks. Each change reaches the
 * optional callback, SelectedTagsChanged and a TagIds property notification. A reload of the
 * TagGroup dictionary drops the tree, the selection and the ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Prism.Events;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
	public class TagsFilterViewModel : ViewModel, ISearchFilterViewModel
	{
		private readonly Type[] _boundTypes;
		private readonly Action<List<long>> _changeCallback;
		private readonly ViewModelContext _context;

		/// <summary>
		/// Only read when TagGroupTagsCollection is first built, so IntersectTagTypes must be
		/// called before that first read to have any effect.
		/// </summary>
		private bool _requireAll; // requireAll становится true, если применяется IntersectTagTypes
		private ObservableCollectionEx<ITreeNode> _selectedTagNodes;
		private ObservableCollection<TreeNodeDecoratorViewModel<TagGroupViewModel>> _tagGroupTagsCollection;

		public TagsFilterViewModel(ViewModelContext context, Action<List<long>> changeCallback = null, params Type[] boundTypes)
		{
			_context = context;
			_changeCallback = changeCallback;
			_boundTypes = boundTypes;
			_requireAll = false;
			TagIds = new List<long>();

			// Bound types are matched by FullName against EntityType.Name. With no bound types the
			// check passes, because All over an empty set is true.
			if (!boundTypes.All(bt => _context.Dictionaries.EntityType.Select(et => et.Name).Contains(bt.FullName)))
				throw new ArgumentException("For one or several types fron the parameter boundTypes class TagsFilterViewModel is impossible to find the line in EntityType".Loc());

			// Runs on the UI thread, only for loads whose names include "TagGroup". Passing false
			// for keeping the subscriber alive lets Prism hold it by a weak reference.
			_context.EventAggregator.GetEvent<DictionariesLoadedOnClient>()
				.Subscribe(TagGroupDictionaryChanged, ThreadOption.UIThread, false, names => names.Any(n => n == "TagGroup"));
		}


		#region Свойства

		public DictionaryRegistry Dictionaries
		{
			get { return _context.Dictionaries; }
		}

		public IEnumerable<Type> BoundTypes
		{
			get { return _boundTypes; }
		}

		public IEnumerable<string> BoundedTypeNames
		{
			get { return BoundTypes.Select(t => t.FullName); }
		}

		public IEnumerable<long> EntityTypeIds
		{
			// Recomputed on every read, so it follows the current contents of the EntityType
			// dictionary.
			get { return Dictionaries.EntityType.Where(et => BoundedTypeNames.Contains(et.Name)).Select(et => et.Id); }
		}

		public ObservableCollection<TreeNodeDecoratorViewModel<TagGroupViewModel>> TagGroupTagsCollection
		{
			get
			{
				if (_tagGroupTagsCollection == null)
				{
					IEnumerable<TagGroupViewModel> tagGroups;
					// Example: bound types map to entity ids 1 and 2, and a group is linked only
					// to 1. By default that group is included, since any id matches; after
					// IntersectTagTypes it is excluded, since every id must match.
					if (!_requireAll)
						tagGroups = Dictionaries.TagGroup.Where(tg => EntityTypeIds.Any(et => tg.TagGroupEntityTypes.Select(tget => tget.EntityTypeId).Contains(et))).ToList();
					else
						tagGroups = Dictionaries.TagGroup.Where(tg => EntityTypeIds.All(et => tg.TagGroupEntityTypes.Select(tget => tget.EntityTypeId).Contains(et))).ToList();

					// Each group node is labelled with its code and display name. Its child tag
					// nodes come from a factory over the full Tag dictionary, filtered by group
					// id.
					_tagGroupTagsCollection = new ObservableCollection<TreeNodeDecoratorViewModel<TagGroupViewModel>>(
							tagGroups.Select(tg => new TreeNodeDecoratorViewModel<TagGroupViewModel>(tg, tgr => tgr.Code + " " + tgr.DisplayName, rtNode =>
								Dictionaries.Tag.Where(t => t.TagGroupId == rtNode.ViewModel.Id).Select(t => new TreeNodeDecoratorViewModel<TagViewModel>(t, rVM => rVM.Code + " " + rVM.DisplayName))))
					);
				}
				return _tagGroupTagsCollection;
			}
		}

		public ObservableCollectionEx<ITreeNode> SelectedTagNodes
		{
			get
			{
				if (_selectedTagNodes == null)
				{
					// The add and remove callbacks keep TagIds in step with the tag nodes in this
					// collection.
					_selectedTagNodes = new ObservableCollectionEx<ITreeNode>(SelectedNodesAddAction, SelectedNodesRemoveAction);
					_selectedTagNodes.FinishInitialization();
				}
				return _selectedTagNodes;
			}
		}

		public IEnumerable<long> SelectedTags
		{
			// Group nodes are skipped; only tag nodes contribute ids.
			get { return SelectedTagNodes.OfType<TreeNodeDecoratorViewModel<TagViewModel>>().Select(x => x.ViewModel.Id); }
		}

		public List<long> TagIds { get; private set; }
		#endregion Свойства


		#region Методы


		public virtual void ResetFilter()
		{
			// TagIds is updated through the collection's remove callback, not here.
			SelectedTagNodes.RemoveAll();
		}

		public bool IsEmpty
		{
			// Reading SelectedTagNodes creates the collection when needed.
			get { return SelectedTagNodes == null || !SelectedTagNodes.Any(); }
		}

		public TagsFilterViewModel IntersectTagTypes()
		{
			_requireAll = true;
			return this;
		}

		/// <summary>
		/// Both caches are dropped so bindings rebuild them from the reloaded dictionary. TagIds is
		/// cleared along with the selection, and change notifications fire if it held any ids.
		/// </summary>
		private void TagGroupDictionaryChanged(string[] obj)
		{
			if (TagIds.Any())
			{
				// The old selection collection is discarded without going through its remove
				// callback, so the ids are cleared directly here to keep them consistent.
				TagIds.Clear();
				OnSelectedTagsChanged(this, EventArgs.Empty);
			}
			_selectedTagNodes = null;
			_tagGroupTagsCollection = null;
			OnPropertyChanged("TagGroupTagsCollection");
			OnPropertyChanged("SelectedTagNodes");
		}

		private void OnSelectedTagsChanged(object sender, EventArgs e)
		{
			// The callback receives the live TagIds list itself, so it sees later changes unless
			// it copies the list.
			if (_changeCallback != null)
				_changeCallback(TagIds);

			if (SelectedTagsChanged != null)
				SelectedTagsChanged(sender, e);

			OnPropertyChanged("TagIds");
		}

		public event EventHandler SelectedTagsChanged;
		#endregion Методы


		#region <Private methods>

		/// <summary>
		/// Only tag nodes whose id is currently held count, so removing a group node or an unknown
		/// tag raises no notifications.
		/// </summary>
		private void SelectedNodesRemoveAction(ITreeNode obj)
		{
			var node = obj as TreeNodeDecoratorViewModel<TagViewModel>;
			if (node != null && TagIds.Contains(node.ViewModel.Id))
			{
				TagIds.Remove(node.ViewModel.Id);
				OnSelectedTagsChanged(this, EventArgs.Empty);
			}
		}

		private void SelectedNodesAddAction(ITreeNode obj)
		{
			var node = obj as TreeNodeDecoratorViewModel<TagViewModel>;
			// Duplicate ids are ignored. Example: adding tag 7 twice records it once and raises
			// the change notifications once.
			if (node != null && !TagIds.Contains(node.ViewModel.Id))
			{
				TagIds.Add(node.ViewModel.Id);
				OnSelectedTagsChanged(this, EventArgs.Empty);
			}
		}
		#endregion</Private methods>
	}
}
