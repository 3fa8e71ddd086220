/*
 * Wraps a VisaData entity so the guest booking UI can edit it. Each property reads straight from
 * Model. When a new value differs, the setter writes it back to Model and raises a change
 * notification. Dictionary-backed fields have several forms over one stored id: the id itself, the
 * resolved entry, and a code, name or description string, so they all end up in the same Model
 * field. Many setters then call UpdateCommands on the owning guest view model; this is skipped
 * when the view model was built without one. Dictionary entries are looked up through
 * Context.Dictionaries on each read and are never kept in this class.
 */
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Helpers;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Torvitro.HMS.Desktop.Common.Booking.GuestInfo
{
    /// <summary>
    /// Виза гостя
    /// </summary>
    public sealed class VisaDataViewModel : ViewModel<VisaData>
    {
        /// <summary>
        /// Конструктор модели представления
        /// </summary>
        public VisaDataViewModel(IUpdateCommands guestViewModel, VisaData model, ViewModelContext context) 
            : this(model, context)
        {
            // Assigned only after the chained constructor has finished, so GuestViewModel is still
            // null while UpdateModel runs. With the two-argument constructor it stays null, and
            // every GuestViewModel?.UpdateCommands() call does nothing.
            GuestViewModel = guestViewModel;
        }

        /// <summary>
        /// Конструктор модели представления
        /// </summary>
        public VisaDataViewModel(VisaData model, ViewModelContext context)
        {
            // Context is assigned before UpdateModel, so it is already set once the model is in
            // place and the dictionary-backed getters can be read.
            Context = context;
            UpdateModel(model);
        }

        /// <summary>
        /// Контекст приложения
        /// </summary>
        public ViewModelContext Context { get; }

        /// <summary>
        /// Модель представления гостя
        /// </summary>
        public IUpdateCommands GuestViewModel { get; }

        /// <summary>
        /// Идентификатор справочника "Тип визы" (id из таблицы VisaType) 
        /// </summary>
        public long? VisaTypeId
        {
            get
            {
                return Model.VisaTypeId;
            }

            set
            {
                // The early return on an unchanged id avoids a redundant notification and command
                // refresh. Nullable comparison treats two nulls as equal, so clearing an id that
                // is already empty does nothing.
                if (Model.VisaTypeId == value)
                {
                    return;
                }

                Model.VisaTypeId = value;
                OnPropertyChanged(nameof(VisaTypeId));
                // Raises a notification for VisaTypeId only; the VisaType setter below is the path
                // that announces both names.
                GuestViewModel?.UpdateCommands();
            }
        }

        public VisaTypeViewModel VisaType
        {
            get
            {
                // Resolves the entry from the stored id on every read, through the visa type
                // dictionary in Context.
                return Context.Dictionaries.VisaType.Get(Model.VisaTypeId);
            }

            set
            {
                // Compares the entry's Id with the stored id. Passing null while an id is stored,
                // e.g. 5, fails this check and clears the id; passing null when none is stored
                // returns at once.
                if (value?.Id == Model.VisaTypeId)
                {
                    return;
                }

                Model.VisaTypeId = value?.Model.Id;
                // Both VisaType and VisaTypeId are notified here.
                OnPropertyChanged(nameof(VisaType));
                // Raising VisaTypeId as well means bindings on the id see a change made through
                // this path, as does EntryGoals, which is marked as affected by VisaTypeId.
                OnPropertyChanged(nameof(VisaTypeId));
                GuestViewModel?.UpdateCommands();
            }
        }

        public string VisaTypeCode
        {
            get
            {
                // Derived from VisaType, so it is null whenever VisaType is null.
                return VisaType?.Code;
            }

            set
            {
                // Picks the first active visa type whose Code equals the text exactly (ordinal,
                // case-sensitive string equality). If none matches, VisaType is set to null, which
                // clears any stored id. Inactive types cannot be chosen by code.
                VisaType = Context.Dictionaries.VisaType.GetAllActive().FirstOrDefault(x => x.Code == value);
            }
        }

        /// <summary>
        /// Идентификатор визы
        /// </summary>
        public string Identifier
        {
            get
            {
                return Model.Identifier;
            }

            set
            {
                // Unlike most setters in this class, this one does not ask the guest view model to
                // update its commands. The same holds for VisaSeries, CrossBoardPassDate and the
                // migration card series and dates.
                if (Model.Identifier == value)
                {
                    return;
                }

                Model.Identifier = value;
                OnPropertyChanged(nameof(Identifier));
            }
        }

        /// <summary>
        /// Номер визы
        /// </summary>
        public string VisaNumber
        {
            get
            {
                return Model.VisaNumber;
            }

            set
            {
                if (Model.VisaNumber == value)
                {
                    return;
                }

                Model.VisaNumber = value;
                OnPropertyChanged(nameof(VisaNumber));
                GuestViewModel?.UpdateCommands();
            }
        }

        /// <summary>
        /// Серия визы
        /// </summary>
        public string VisaSeries
        {
            get
            {
                return Model.VisaSeries;
            }

            set
            {
                if (Model.VisaSeries == value)
                {
                    return;
                }

                Model.VisaSeries = value;
                OnPropertyChanged(nameof(VisaSeries));
            }
        }

        /// <summary>
        /// Дата выдачи визы
        /// </summary>
        public DateTime? VisaIssueDate
        {
            get
            {
                return Model.VisaIssueDate;
            }

            set
            {
                // For DateTime?, two nulls are equal, and two values are equal when their ticks
                // match regardless of DateTimeKind. A change of Kind alone is therefore not
                // treated as a change.
                if (Model.VisaIssueDate == value)
                {
                    return;
                }

                Model.VisaIssueDate = value;
                OnPropertyChanged(nameof(VisaIssueDate));
                GuestViewModel?.UpdateCommands();
            }
        }

        /// <summary>
        /// Дата начала действия визы
        /// </summary>
        public DateTime? VisaBeginDate
        {
            get
            {
                return Model.VisaBeginDate;
            }

            set
            {
                if (Model.VisaBeginDate == value)
                {
                    return;
                }

                Model.VisaBeginDate = value;
                OnPropertyChanged(nameof(VisaBeginDate));
                GuestViewModel?.UpdateCommands();
            }
        }

        /// <summary>
        /// Дата окончания действия визы
        /// </summary>
        public DateTime? VisaExpireDate
        {
            get
            {
                return Model.VisaExpireDate;
            }

            set
            {
                if (Model.VisaExpireDate == value)
                {
                    return;
                }

                Model.VisaExpireDate = value;
                OnPropertyChanged(nameof(VisaExpireDate));
                GuestViewModel?.UpdateCommands();
            }
        }

         /// <summary>
        /// Идентификатор пункта въезда (пограничного контроля)
        /// </summary>
        public long? EntranceCheckpointId
        {
            get
            {
                return Model.EntranceCheckpointId;
            }

            set
            {
                if (Model.EntranceCheckpointId == value)
                {
                    return;
                }

                Model.EntranceCheckpointId = value;
                OnPropertyChanged(nameof(EntranceCheckpointId));
                GuestViewModel?.UpdateCommands();
            }
        }

        /// <summary>
        /// Пункт въезда (пограничного контроля)
        /// </summary>
        public EntranceCheckpoint EntranceCheckpoint
        {
            get
            {
                // The service is queried only when an id is stored: an empty id yields null
                // without a call, and each read with an id queries the service again.
                return Model.EntranceCheckpointId.HasValue ? Context.Dictionaries.InfrastructureService.EntranceCheckpointGetById(Model.EntranceCheckpointId.Value) : null;
            }

            set
            {
                if (value?.Id == Model.EntranceCheckpointId)
                {
                    return;
                }

                Model.EntranceCheckpointId = value?.Id;
                OnPropertyChanged(nameof(EntranceCheckpoint));
                GuestViewModel?.UpdateCommands();
            }
        }

        /// <summary>
        /// Дата пересечения границы (штамп о въезде)
        /// </summary>
        public DateTime? CrossBoardPassDate
        {
            get
            {
                return Model.CrossBoardPassDate;
            }

            set
            {
                if (Model.CrossBoardPassDate == value)
                {
                    return;
                }

                Model.CrossBoardPassDate = value;
                OnPropertyChanged(nameof(CrossBoardPassDate));
            }
        }

        /// <summary>
        /// Номер бланка миграционной карты
        /// </summary>
        public string MigrationCardNumber
        {
            get
            {
                return Model.MigrationCardNumber;
            }

            set
            {
                if (Model.MigrationCardNumber == value)
                {
                    return;
                }

                Model.MigrationCardNumber = value;
                OnPropertyChanged(nameof(MigrationCardNumber));
                GuestViewModel?.UpdateCommands();
            }
        }

        /// <summary>
        /// Серия бланка миграционной карты
        /// </summary>
        public string MigrationCardSeries
        {
            get
            {
                return Model.MigrationCardSeries;
            }

            set
            {
                if (Model.MigrationCardSeries == value)
                {
                    return;
                }

                Model.MigrationCardSeries = value;
                OnPropertyChanged(nameof(MigrationCardSeries));
            }
        }

        /// <summary>
        /// Дата прибытия (въезда) на территорию страны с миграционной карты
        /// </summary>
        public DateTime? MigrationCardArrivalDate
        {
            get
            {
                return Model.MigrationCardArrivalDate;
            }

            set
            {
                if (Model.MigrationCardArrivalDate == value)
                {
                    return;
                }

                Model.MigrationCardArrivalDate = value;
                OnPropertyChanged(nameof(MigrationCardArrivalDate));
            }
        }

        /// <summary>
        /// Дата убытия (отбытия) с территории страны с миграционной карты
        /// </summary>
        public DateTime? MigrationCardDepartureDate
        {
            get
            {
                return Model.MigrationCardDepartureDate;
            }

            set
            {
                if (Model.MigrationCardDepartureDate == value)
                {
                    return;
                }

                Model.MigrationCardDepartureDate = value;
                OnPropertyChanged(nameof(MigrationCardDepartureDate));
            }
        }

        /// <summary>
        /// Примечание
        /// </summary>
        public string Notes
        {
            get
            {
                return Model.Notes;
            }

            set
            {
                if (Model.Notes == value)
                {
                    return;
                }

                Model.Notes = value;
                OnPropertyChanged(nameof(Notes));
                GuestViewModel?.UpdateCommands();
            }
        }

        /// <summary>
        /// Идентификатор справочника "Цель въезда в страну (район) в качестве иностранного гражданина" (id из таблицы EntryGoal) 
        /// </summary>
        public long? EntryGoalId
        {
            get
            {
                return Model.EntryGoalId;
            }

            set
            {
                if (Model.EntryGoalId == value)
                {
                    return;
                }

                Model.EntryGoalId = value;
                OnPropertyChanged(nameof(EntryGoalId));
                GuestViewModel?.UpdateCommands();
            }
        }

        public EntryGoalViewModel EntryGoal
        {
            get
            {
                // Same per-read lookup as VisaType, but against the entry goal dictionary.
                return Context.Dictionaries.EntryGoal.Get(Model.EntryGoalId);
            }

            set
            {
                if (value?.Id == Model.EntryGoalId)
                {
                    return;
                }

                // Stores the entry's Model.Id, or null when the goal is cleared. The early return
                // above makes setting the same goal twice a no-op.
                Model.EntryGoalId = value?.Model.Id;
                OnPropertyChanged(nameof(EntryGoal));
                GuestViewModel?.UpdateCommands();
            }
        }

        public string EntryGoalName
        {
            get
            {
                return EntryGoal?.Name;
            }

            set
            {
                // Matches by exact Name and takes the first match. The search covers all active
                // goals, not the EntryGoals list filtered by visa type, so a goal linked to
                // another visa type can be chosen by name. If none matches, the goal and its id
                // are cleared.
                EntryGoal = Context.Dictionaries.EntryGoal.GetAllActive().FirstOrDefault(x => x.Name == value);
            }
        }

        /// <summary>
        /// Тип многократности
        /// </summary>
        public VisaMultiplicity VisaMultiplicity
        {
            get
            {
                return Model.VisaMultiplicity;
            }

            set
            {
                if (Model.VisaMultiplicity != value)
                {
                    Model.VisaMultiplicity = value;
                    OnPropertyChanged(nameof(VisaMultiplicity));
                    GuestViewModel?.UpdateCommands();
                }
            }
        }

        public string VisaMultiplicityName
        {
            get
            {
                // The multiplicity is read and written as description text through the enum helper
                // extensions. Both directions go through the VisaMultiplicity property, so its
                // change check and command refresh still apply.
                return VisaMultiplicity.GetEnumFieldDescription();
            }

            set
            {
                VisaMultiplicity = value.GetValueFromDescription<VisaMultiplicity>();
            }
        }

        /// <summary>
        /// Цели въезда
        /// </summary>
        /// <remarks>Только актуальные, которые не помечены к удалению</remarks>
        [AffectedByProperties(new[] { nameof(VisaTypeId) })]
        public IEnumerable<EntryGoalViewModel> EntryGoals
        {
            get
            {
                // With no visa type chosen, every active goal is offered; otherwise only goals
                // whose VisaTypeId equals the chosen one, e.g. type 3 keeps just the goals linked
                // to type 3. The Where is deferred, so the filter runs when the list is enumerated
                // and compares against VisaTypeId at that moment.
                return
                    VisaTypeId == null ?
                    Context.Dictionaries.EntryGoal.GetAllActive() :
                    Context.Dictionaries.EntryGoal.GetAllActive().Where(x => x.VisaTypeId == VisaTypeId);
            }
        }

        /// <summary>
        /// Указана ли дата решения
        /// </summary>
        [AffectedByProperties(new[] { nameof(DecisionDate) })]
        public bool DecisionDateSpecified
        {
            get
            {
                // Derived only from DecisionDate; the attribute above ties it to that property's
                // notifications.
                return DecisionDate != null;
            }
        }

        /// <summary>
        /// Дата решения
        /// </summary>
        public DateTime? DecisionDate
        {
            get
            {
                return Model.DecisionDate;
            }

            set
            {
                // Same change guard as the other setters, written as a not-equal check. A change
                // here also changes DecisionDateSpecified.
                if (Model.DecisionDate != value)
                {
                    Model.DecisionDate = value;
                    OnPropertyChanged(nameof(DecisionDate));
                    GuestViewModel?.UpdateCommands();
                }
            }
        }

        /// <summary>
        /// Территория, на которую выдана/продлена виза
        /// </summary>
        public string Territory
        {
            get
            {
                return Model.Territory;
            }

            set
            {
                if (Model.Territory != value)
                {
                    Model.Territory = value;
                    OnPropertyChanged(nameof(Territory));
                    // Territory is free text; a change triggers a command refresh, as it does for
                    // most fields.
                    GuestViewModel?.UpdateCommands();
                }
            }
        }
    }
}
