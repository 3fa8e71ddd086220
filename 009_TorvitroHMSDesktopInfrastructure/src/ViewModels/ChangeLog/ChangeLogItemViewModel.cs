namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels.ChangeLog
{
    using System;

    using Quirco.Common.Entities.Logging;
    using Quirco.Common.Mvvm.ViewModels;

    /// <summary>
    /// Модель элемента лога изменений
    /// </summary>
    public sealed class ChangeLogItemViewModel : ViewModel<BaseEntityChangeLogEntry>
    {
        /// <summary>
        /// Создаёт новый экземпляр класса <see cref="ChangeLogItemViewModel"/>
        /// </summary>
        /// <param name="model">Элемент лога изменений</param>
        public ChangeLogItemViewModel(BaseEntityChangeLogEntry model)
        {
            UpdateModel(model);
        }

        /// <summary>
        /// Дата записи
        /// </summary>
        public DateTime Date => Model.Date;

        /// <summary>
        /// Пользователь, создавший запись
        /// </summary>
        public string Author => Model.Author;

        /// <summary>
        /// Комментарий
        /// </summary>
        public string Comment => Model.Comment;
    }
}
