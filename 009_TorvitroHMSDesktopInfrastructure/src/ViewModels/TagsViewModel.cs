/*
 * Keeps an entity's tags as a serialized string on its model and exposes them as tag groups taken
 * from the dictionaries. The groups are built once, on the first read of TagGroups, for the entity
 * type (or the type it wraps) and the current user's department. Every change to a group's
 * selected tags is flattened into tag ids and serialized back into the model. The change is then
 * announced through property notifications and TagsChanged.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;

    using Common.Logging;

    using Quirco.Common.Entities;
    using Quirco.Common.Entities.DataAnnotations;
    using Quirco.Common.Infrastructure.Tags;
    using Quirco.Common.Mvvm.Commands;
    using Quirco.Common.Mvvm.ViewModels;
    using Quirco.Common.Mvvm.ViewModels.Attributes;
    using Quirco.SimpleLocalizer;

    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
    using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
    using Torvitro.HMS.Desktop.Infrastructure.Security;

    using Prism.Commands;
    #endregion

    /// <summary>
    /// Отображение примечаний (тегов)
    /// </summary>
    public sealed class TagsViewModel : ViewModel
    {
        private readonly IHasTagsEntity _model;
        private NamedCommand _cmdShowTags;
        private ObservableCollection<TagGroupDecoratorViewModel> _tagGroups;
        private readonly Type _tagsEntityType;
        private bool _tagsShown;
        private ITagsStringSerializer _tagsStringSerializer;
        private long? _departmentId;

        public NamedCommand CmdShowTags
        {
            get
            {
                // Created once on first read. Running it only sets TagsShown to true.
                return _cmdShowTags ?? (_cmdShowTags = new NamedCommand(
                    SimpleLocalizerMixin.Loc("Tags"),
                    new DelegateCommand(CmdShowTagsExecute))
                    .WithToolTip(SimpleLocalizerMixin.Loc("Change tags"))
                    .WithIcon("\uF02C", true).AsCompact());
            }
        }

        /// <summary>
        /// Создаёт новый экземпляр класса <see cref="TagsViewModel"/>
        /// </summary>
        /// <param name="dictionaryRegistry">Реестр элементов справочника</param>
        /// <param name="model"></param>
        /// <param name="securityContext"></param>
        /// <param name="tagsEntityType"></param>
        public TagsViewModel(DictionaryRegistry dictionaryRegistry, IHasTagsEntity model, IClientSecurityContext securityContext, Type tagsEntityType = null)
        {
            Dictionaries = dictionaryRegistry;
            _model = model;
            // Without an explicit type, the model's runtime type decides which tag groups apply.
            _tagsEntityType = tagsEntityType ?? _model.GetType();
            // The department is read once here. If the user has none, TagGroups stays empty.
            _departmentId = securityContext.CurrentPrincipal?.UserProfile?.DepartmentId;
        }

        /// <summary>
        /// Created on first use and reused afterwards.
        /// </summary>
        public ITagsStringSerializer TagsStringSerializer => _tagsStringSerializer ?? (_tagsStringSerializer = new TagsStringSerializer());

        public IEnumerable<long> SerializedTags
        {
            get
            {
                // This is an iterator: the string is deserialized again each time the sequence is
                // enumerated. Nothing is yielded when the model or its string is null.
                if (_model?.SerializedTags != null)
                {
                    foreach (var t in TagsStringSerializer.Deserialize(_model.SerializedTags))
                    {
                        yield return t;
                    }
                }
            }
            
            set
            {
                if (_model != null)
                {
                    // The enumerable is consumed here, including the deferred query from
                    // UpdateModelTags. A null model makes the setter do nothing, with no
                    // notifications.
                    _model.SerializedTags = TagsStringSerializer.Serialize(value);
                    OnPropertyChanged(nameof(SerializedTags));
                    OnTagsChanged();
                }
            }
        }

        public DictionaryRegistry Dictionaries { get; }

        [ChildViewModel]
        public ObservableCollection<TagGroupDecoratorViewModel> TagGroups
        {
            get
            {
                // Cached after the first build, so later changes to the dictionaries or the
                // department are not picked up.
                if ((_tagGroups != null)) return _tagGroups;

                _tagGroups = new ObservableCollection<TagGroupDecoratorViewModel>();

                //Проверяем, является ли модель обёрткой над другой моделью
                var type = _tagsEntityType;
                // Inherited attributes are included. When the type wraps another entity, the
                // wrapped type's full name is looked up instead.
                var wrapsEntityAttribute = type.GetCustomAttributes(typeof(WrapsEntityOfTypeAttribute), true);
                if (wrapsEntityAttribute.Length > 0)
                {
                    var wrappsEntity = wrapsEntityAttribute[0] as WrapsEntityOfTypeAttribute;
                    if (wrappsEntity != null)
                    {
                        type = wrappsEntity.EntityType;
                    }
                }

                //Получаем из справочника идентификатор типа
                var entityType = Dictionaries.EntityType.FirstOrDefault(et => et.Name == type.FullName);
                // No matching entity type name, or no department, leaves the collection empty.
                if (entityType != null && _departmentId.HasValue)
                {
                    //Создаём группы примежаний для отображения
                    foreach (var tg in Dictionaries.TagGroup.GetAllActive().SelectMany(tg => tg.TagGroupEntityTypes).Where(tget => tget.EntityTypeId == entityType.Id).Select(tget => tget.TagGroupViewModel))
                    {
                        // Each group gets the current tag ids to preselect. An empty department
                        // list makes the group visible to everyone. A non-empty list makes it
                        // visible only if it contains the user's department. A null list gives
                        // null on both sides, so the group is hidden.
                        var tgViewModel = new TagGroupDecoratorViewModel(tg, Dictionaries, SerializedTags)
                        {
                            IsVisible = tg.Departments?.Any() == false || tg.Departments?.Any(d => d.Id == _departmentId.Value) == true
                        };
                        if (tgViewModel.IsVisible)
                        {
                            // Only visible groups are subscribed and added; hidden ones are
                            // dropped.
                            tgViewModel.SelectedTags.CollectionChanged += SelectedTags_CollectionChanged;
                            _tagGroups.Add(tgViewModel);
                        }
                    }
                }
                return _tagGroups;
            }
        }

        /// <summary>
        /// Recomputed on every enumeration from the groups' current selections.
        /// </summary>
        public IEnumerable<TagViewModel> Tags => TagGroups.SelectMany(tg => tg.SelectedTags);

        /// <summary>
        /// Логическое значение, определяющее отображаются ли теги в данный момент
        /// </summary>
        [UiAspect]
        public bool TagsShown
        {
            get { return _tagsShown; }
            set
            {
                _tagsShown = value;
                OnPropertyChanged(nameof(TagsShown));
            }
        }

        public event EventHandler TagsChanged;

        private void OnTagsChanged()
        {
            TagsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void SelectedTags_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateModelTags();
        }

        private void UpdateModelTags()
        {
            // Null selected tags are skipped. The query stays deferred until the setter serializes
            // it.
            var tags = TagGroups
                .SelectMany(tg => tg.SelectedTags)
                .Where(t => t != null)
                .Select(t => t.Id);
            // The setter raises SerializedTags and TagsChanged; Tags is raised separately right
            // after.
            SerializedTags = tags;
            OnPropertyChanged(nameof(Tags));
        }

        private void CmdShowTagsExecute()
        {
            TagsShown = true;
        }
    }
}
