/*
 * Wraps a LoadSegment occupancy band, exposing its bounds and type, a per revenue-management-group
 * list of limits, and a label for the grid. Reading LoadSegmentLimits first adds an empty limit to
 * the model for every revenue group in the dictionaries that has none yet, and then wraps the
 * model's list once. DisplayName formats the limit of the selected group as a percentage range
 * when the segment is a Range.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Модель представления сегмента уровня заполняемости
    /// </summary>
    public class LoadSegmentViewModel : PropertySpecificDictionaryViewModel<LoadSegment>
    {
        /// <summary>
        /// Минимальное значение
        /// </summary>
        public decimal? MinValue
        {
            get { return Model.MinValue; }
            set
            {
                Model.MinValue = value;
                // Raises a notification on every assignment, even an unchanged one, unlike Type.
                OnPropertyChanged("MinValue");
            }
        }

        /// <summary>
        /// Максимальное значение
        /// </summary>
        public decimal? MaxValue
        {
            get { return Model.MaxValue; }
            set
            {
                Model.MaxValue = value;
                OnPropertyChanged("MaxValue");
            }
        }
        private LoadSegmentLimit _selectedLoadSegmentLimit;
        /// <summary>
        /// Created on the first read of LoadSegmentLimits and reused after that.
        /// </summary>
        private ObservableCollectionEx<LoadSegmentLimit> _loadSegmentLimits;
        /// <summary>
        /// Выбранное ограничение
        /// </summary>
        public LoadSegmentLimit SelectedLoadSegmentLimit
        {
            get { return _selectedLoadSegmentLimit; }
            set
            {
                _selectedLoadSegmentLimit = value;
                OnPropertyChanged("SelectedLoadSegmentLimit");
            }
        }

        /// <summary>
        /// Ограничения
        /// </summary>
        public ObservableCollectionEx<LoadSegmentLimit> LoadSegmentLimits
        {
            get
            {
                // Runs on every read, including the reads made through DisplayName. Groups are
                // matched trimmed and upper-cased, so " vip " and "VIP" count as the same group.
                // Empty group names are skipped.
                foreach (var gr in Dictionaries.RevenueManagementGroup.Where(x => !string.IsNullOrEmpty(x)))
                {
                    if (Model.LoadSegmentLimits.FirstOrDefault(x => x.RevenueManagementGroup != null &&
                                                                    x.RevenueManagementGroup.Trim().ToUpper() == gr.Trim().ToUpper()) == null)
                    {
                        // The new limit has no MinValue or MaxValue, so DisplayName falls back to
                        // Name for it until bounds are entered.
                        Model.LoadSegmentLimits.Add(new LoadSegmentLimit()
                                                    {
                                                        LoadSegmentId = Model.Id,
                                                        RevenueManagementGroup = gr,
                                                    });
                    }
                }
                // Limits added by a later read go into Model.LoadSegmentLimits after the wrapper
                // already exists.
                return _loadSegmentLimits ?? (_loadSegmentLimits = new ObservableCollectionEx<LoadSegmentLimit>(Model.LoadSegmentLimits));
            }
        }

        /// <summary>
        /// Тип
        /// </summary>
        public LoadSegmentType Type
        {
            get { return Model.Type; }
            set
            {
                // Raises a notification only when the type actually changes.
                if (Model.Type != value)
                {
                    Model.Type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Выбранная группа бюджетирования
        /// </summary>
        public string SelectedRevenueGroup { get; set; }

        /// <summary>
        /// Показываемый диапазон
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Only Range segments get a computed label. Every other type shows Name.
                if (Type != LoadSegmentType.Range)
                    return Name;

                // Matches the group by exact, case-sensitive equality, unlike the normalised
                // comparison used when limits are filled in.
                var model = !string.IsNullOrEmpty(SelectedRevenueGroup)
                    ? LoadSegmentLimits
                                .FirstOrDefault(
                                    s => s.RevenueManagementGroup == SelectedRevenueGroup)
                    : null;

                if (model != null && model.MinValue.HasValue && model.MaxValue.HasValue)
                {
                    // A negative minimum is shown as an upper bound only. For example, Min -1 and
                    // Max 20 give "< 20%", while Min 20.5 and Max 120 give "20.5-100%" because the
                    // maximum is capped at 100.
                    return model.MinValue < 0
                        ? string.Format("< {0:0.#}%", model.MaxValue)
                        : string.Format("{0:0.#}-{1:0.#}%", model.MinValue, Math.Min(100, model.MaxValue.Value));
                }

                return Name;
            }
        }

        /// <summary>
        /// Модель представления сегмента уровня заполняемости
        /// </summary>
        /// <param name="model">Сегмент уровня заполняемости</param>
        /// <param name="context">Контекст</param>
        public LoadSegmentViewModel(LoadSegment model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
