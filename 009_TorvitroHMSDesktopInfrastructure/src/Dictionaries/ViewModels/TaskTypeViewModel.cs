/*
 * Edits a task type: its department, material consumption, write-off store, cleaning type on
 * completion, task name templates and points. Each reference setter writes both the navigation
 * object and its id, while each getter resolves the id through the dictionary registry rather than
 * reading the navigation. Name templates are stored as one text and split into lines on demand.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Tasks;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class TaskTypeViewModel : DictionaryEntityViewModel<TaskType>
    {
        /// <summary>Отдел</summary>
        public DepartmentViewModel Department
        {
            get { return Dictionaries.Department.Get(Model.DepartmentId); }
            set
            {
                // Null clears both the id and the navigation. Otherwise the id is taken from the
                // assigned entity, so after a set the two cannot disagree.
                if (value == null)
                {
                    Model.DepartmentId = null;
                    Model.Department = null;
                }
                else
                {
                    Model.Department = value.Model;
                    Model.DepartmentId = Model.Department?.Id;
                }
                OnPropertyChanged(() => Department);
            }
        }

        /// <summary>Расходовать материалы</summary>
        public bool ConsumeMaterials
        {
            get { return Model.ConsumeMaterials; }
            set
            {
                Model.ConsumeMaterials = value;
                OnPropertyChanged(() => ConsumeMaterials);
            }
        }

        /// <summary>Склад списания материалов</summary>
        public StoreViewModel ConsumeStore
        {
            get { return Dictionaries.Store.Get(Model.ConsumeStoreId); }
            set
            {
                // A null store sets both ConsumeStore and ConsumeStoreId to null.
                Model.ConsumeStore = value?.Model;
                Model.ConsumeStoreId = value?.Model.Id;
                OnPropertyChanged(() => ConsumeStore);
            }
        }

        /// <summary>Тип уборки по завершении</summary>
        public CleaningTypeViewModel CleaningType
        {
            get { return Dictionaries.CleaningType.Get(Model.CleaningOnCompletionId); }
            set
            {
                // The setter writes CleaningOnCompletion, but the getter reads by
                // CleaningOnCompletionId.
                Model.CleaningOnCompletion = value?.Model;
                Model.CleaningOnCompletionId = value?.Model.Id;
                OnPropertyChanged(() => CleaningType);
            }
        }

        /// <summary>Шаблоны названий задач</summary>
        public string TaskNameTemplates
        {
            get { return Model.TaskNameTemplates; }
            set
            {
                Model.TaskNameTemplates = value;
                OnPropertyChanged(() => TaskNameTemplates);
            }
        }

        /// <summary>Баллы</summary>
        public decimal Points
        {
            get { return Model.Points; }
            set
            {
                Model.Points = value;
                OnPropertyChanged(() => Points);
            }
        }

        /// <summary>
        /// Splits on \n and trims \r from each piece, so "A\r\nB" and "A\nB" both give A and B.
        /// Null templates give null, and an empty string gives one empty entry. Changing
        /// TaskNameTemplates raises no notification for this property.
        /// </summary>
        public IEnumerable<string> TaskNameTemplatesCollection =>
            TaskNameTemplates?.Split('\n').Select(t => t.Trim('\r'));

        #region Constructor

        public TaskTypeViewModel(TaskType model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion Constructor
    }
}
