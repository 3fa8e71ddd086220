/*
 * Wraps a tag group entity for editing. Its scalar settings write straight through to the model
 * and raise change notifications. Three child collections are each built on first read and kept
 * after that: the group's tags, the departments it applies to, and the entity types it is linked
 * to. Departments are stored on the model only as an id array, which this class rewrites whenever
 * the department list changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TagGroupViewModel : PropertySpecificDictionaryViewModel<TagGroup>
    {
        private NestedObservableCollection<Tag, TagViewModel> _allTags;
        private ObservableCollection<DepartmentViewModel> _departments;
        private ManyToManyNestedCollection<TagGroupEntityType, TagGroupEntityTypeViewModel, EntityTypeViewModel> _tagGroupEntityTypes;

        public bool IsMultipleChoiceAllowed
        {
            get { return Model.IsMultipleChoiceAllowed; }
            set
            {
                // Returning early on an equal value keeps bindings from being notified when
                // nothing changed; the same pattern is used by the other setters here.
                if (Model.IsMultipleChoiceAllowed == value)
                    return;

                Model.IsMultipleChoiceAllowed = value;
                OnPropertyChanged("IsMultipleChoiceAllowed");
            }
        }

        public TagGroupType TagGroupType
        {
            get { return Model.TagGroupType; }
            set
            {
                if (Model.TagGroupType == value)
                    return;

                Model.TagGroupType = value;
                OnPropertyChanged("TagGroupType");
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<Tag, TagViewModel> AllTags
        {
            get
            {
                if (_allTags == null)
                {
                    // A null tag list is replaced by an empty one on the model itself, so the
                    // wrapper and any tags added through it share the list the entity holds.
                    if (Model.Tags == null) Model.Tags = new List<Tag>();
                    _allTags =
                        new NestedObservableCollection<Tag, TagViewModel>(Model.Tags, t => new TagViewModel(t, Context),
                            () =>
                            {
                                // The group's Id and PropertyId are read when each new tag is
                                // created, not when the collection is built, so a tag added later
                                // gets the values current at that moment.
                                var tag = new Tag { TagGroupId = Id };
                                tag.PropertyId = PropertyId;
                                return tag;
                            });
                }
                return _allTags;
            }
        }

        [ChildViewModel]
        public ObservableCollection<DepartmentViewModel> Departments
        {
            get
            {
                if (_departments != null) return _departments;

                // Only dictionary departments whose Id appears in DepartmentIdsArray are kept; ids
                // with no matching dictionary entry are dropped, and the order follows the
                // dictionary rather than the array.
                var initialDepartments = Dictionaries.Department.Where(x => Model.DepartmentIdsArray.Contains(x.Id)).ToList();
                _departments = new ObservableCollection<DepartmentViewModel>(initialDepartments);
                // The handler is attached after the collection is filled, so only later adds,
                // removes or moves write back to the model.
                _departments.CollectionChanged += _departments_CollectionChanged;
                return _departments;
            }
        }

        void _departments_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The whole id array is rebuilt from the list on every change; with departments 3 and
            // 7 selected, removing 3 leaves [7].
            Model.DepartmentIdsArray = _departments.Select(x => x.Id).ToArray();
        }

        [ChildViewModel]
        public ManyToManyNestedCollection<TagGroupEntityType, TagGroupEntityTypeViewModel, EntityTypeViewModel> TagGroupEntityTypes
        {
            get
            {
                if (_tagGroupEntityTypes == null)
                {
                    if (Model.TagGroupEntityTypes == null) Model.TagGroupEntityTypes = new List<TagGroupEntityType>();
                    // The first factory builds a fresh link entity tying this group's model to a
                    // chosen entity type, the selector keys link view models by EntityTypeId, and
                    // the existing links on the model are wrapped by the second factory.
                    _tagGroupEntityTypes =
                        new ManyToManyNestedCollection<TagGroupEntityType, TagGroupEntityTypeViewModel, EntityTypeViewModel>(Dictionaries.EntityType,
                            a => new TagGroupEntityTypeViewModel(new TagGroupEntityType { TagGroup = Model, EntityType = a.Model, EntityTypeId = a.Id }, Dictionaries),
                            proxy => proxy.Model.EntityTypeId,
                            Model.TagGroupEntityTypes, a => new TagGroupEntityTypeViewModel(a, Dictionaries),
                            () => new TagGroupEntityType());
                }
                return _tagGroupEntityTypes;
            }
        }


        public override string DisplayName
        {
            get { return Name; }
        }

        public TagGroupViewModel(TagGroup model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

    }
}
