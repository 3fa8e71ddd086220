using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Модель представления <see cref="PointOfSale">торговой точки</see>.
    /// </summary>
    public class PointOfSaleViewModel : PropertySpecificDictionaryViewModel<PointOfSale>
    {
        /// <summary>
        /// Внутренние зоны аннулирования оказания услуг
        /// </summary>
        public string InAreas
        {
            get { return Model.InAreas; }
            set
            {
                Model.InAreas = value;
                // Like the other properties here, the area strings go straight to the model, with
                // a change notice on every set.
                OnPropertyChanged("InAreas");
            }
        }

        /// <summary>
        /// Внешние зоны аннулирования оказания услуг
        /// </summary>
        public string OutAreas
        {
            get { return Model.OutAreas; }
            set
            {
                Model.OutAreas = value;
                OnPropertyChanged("OutAreas");
            }
        }

        /// <summary>
        /// Разрешить отложенный прием начислений с точки продаж на расчетный счет гостя
        /// </summary>
        public bool AllowFutureRelease
        {
            // The view property name differs from the model's, so bindings and the PropertyChanged
            // name use AllowFutureRelease.
            get { return Model.AllowReleaseFutureServices; }
            set
            {
                Model.AllowReleaseFutureServices = value;
                OnPropertyChanged("AllowFutureRelease");
            }
        }

        /// <summary>
        /// Разрешить прием прошедших начислений с точки продаж на расчетный счет гостя
        /// </summary>
        public bool AllowPastRelease
        {
            // As above, bindings and the notice use AllowPastRelease, not the model's name.
            get { return Model.AllowReleasePastServices; }
            set
            {
                Model.AllowReleasePastServices = value;
                OnPropertyChanged("AllowPastRelease");
            }
        }

        /// <summary>
        /// Модель представления <see cref="PointOfSale">торговой точки</see>.
        /// </summary>
        /// <param name="model">Торговая точка</param>
        /// <param name="context">Контекст</param>
        public PointOfSaleViewModel(PointOfSale model, ViewModelContext context)
            : base(model, context)
        {
            // Passes the model again after base construction, so the wrapper's state is built from
            // this point of sale.
            UpdateModel(model);
        }
    }
}
