using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm.Collections;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Модель представления <see cref="EventType">типа мероприятия</see>.
    /// </summary>
    public class EventTypeViewModel: DictionaryEntityViewModel<EventType>
    {
        /// <summary>
        /// Модель представления <see cref="EventType">типа мероприятия</see>.
        /// </summary>
        /// <param name="model">Тип мероприятия</param>
        /// <param name="context">Контекст</param>
        public EventTypeViewModel(EventType model, ViewModelContext context)
            : base(model, context)
        {
            // Passes the model again after base construction, so the wrapper's state is built from
            // this event type.
            UpdateModel(model);
        }
    }
}
