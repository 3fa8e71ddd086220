/*
 * Base view model for the simplest reference entries, which carry only a name. It exposes Name as
 * the display name, reads IsActive and DeletedDate from the model by reflection, and has no load
 * operation of its own.
 */
using System.ComponentModel.DataAnnotations;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Dictionaries;
using Quirco.Common.EF;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base
{
    public class DictionarySimpleEntityViewModel<T> : EntityCardViewModel<T>, IHasDisplayName, IIsActiveAware, IHasDeletedDate
        where T : ISimpleDictionaryEntity
    {
        public const int MaxCommonOrder = 10;

        public DictionarySimpleEntityViewModel(T model, ViewModelContext context)
            : base(context, false)
        {
        }


        [Display(Name = "Наименование", GroupName = "Общие", Order = 5)]
        [AffectsProperty(nameof(Title), nameof(DisplayName))]
        public string Name
        {
            get
            {
                return Model?.Name;
            }
            set
            {
                Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public override string DisplayName
        {
            get { return Name; }
        }

        /// <summary>
        /// Reference entries keep IsActive and DeletedDate under these names without a shared
        /// interface, so both are read from the model by name; an entry without IsActive counts as
        /// active, one without DeletedDate as not deleted.
        /// </summary>
        public bool IsActive
        {
            get { return (bool?)Model?.GetType().GetProperty(nameof(IsActive))?.GetValue(Model) ?? true; }
            set
            {
                var property = Model.GetType().GetProperty(nameof(IsActive));
                // Nothing happens when the model has no IsActive property or already holds the
                // value, so no change event is raised in those cases.
                if (property == null || Equals(property.GetValue(Model), value))
                    return;
                property.SetValue(Model, value);
                OnPropertyChanged(nameof(IsActive));
            }
        }

        public System.DateTime? DeletedDate
        {
            // Read-only here; null when the model has no DeletedDate property or its value is
            // null.
            get { return (System.DateTime?)Model?.GetType().GetProperty(nameof(DeletedDate))?.GetValue(Model); }
        }

        protected override Operation<T> GetLoadOperation()
        {
            // Reloading through the base card throws for every entry type built on this class,
            // unless a subclass overrides this method.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// The explicit interface member forwards to the virtual DisplayName, so a subclass
        /// override such as code plus name also applies through IHasDisplayName.
        /// </summary>
        string IHasDisplayName.DisplayName => DisplayName;

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
