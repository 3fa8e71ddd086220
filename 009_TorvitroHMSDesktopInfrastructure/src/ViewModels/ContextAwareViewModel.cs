using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;


namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// Adds access to the view model context and to the current property's currency on top of
    /// dictionary access.
    /// </summary>
    public abstract class ContextAwareViewModel<T> : DictionariesAwareViewModel<T>
    {
        private readonly ViewModelContext _context;

        protected ContextAwareViewModel(ViewModelContext context)
            : base(context.Dictionaries)
        {
            _context = context;
        }

        public ViewModelContext Context => _context;

        private PropertyViewModel _currentProperty;

        /// <summary>
        /// The property is looked up once and cached. If the current property id changes later,
        /// this still returns the first property.
        /// </summary>
        public PropertyViewModel CurrentProperty =>
            _currentProperty ?? (_currentProperty = Dictionaries.Property.Get(_context.SecurityContext.CurrentPropertyId));


        public long LocalCurrencyId => CurrentProperty.LocalCurrency.Id;


        public CurrencyViewModel LocalCurrency => CurrentProperty.LocalCurrency;
    }
}
