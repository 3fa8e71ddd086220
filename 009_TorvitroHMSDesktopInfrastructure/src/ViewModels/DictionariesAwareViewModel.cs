/*
 * Two base view models, one generic over its model type and one without a model. Each keeps the
 * dictionary registry passed to its constructor and exposes it through Dictionaries, so derived
 * view models can look up reference data.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;


namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    public abstract class DictionariesAwareViewModel<T> : ViewModel<T>
    {
        private readonly DictionaryRegistry _dictionaryRegistry;

        [UiAspect]
        public DictionaryRegistry Dictionaries
        {
            get { return _dictionaryRegistry; }
        }

        protected DictionariesAwareViewModel(DictionaryRegistry dictionaryRegistry)
        {
            _dictionaryRegistry = dictionaryRegistry;
        }
    }

	/// <summary>
	/// The same as the generic class, for view models that have no model type.
	/// </summary>
	public class DictionariesAwareViewModel : ViewModel
	{
		private readonly DictionaryRegistry _dictionaryRegistry;

		[UiAspect]
		public DictionaryRegistry Dictionaries
		{
			get { return _dictionaryRegistry; }
		}

		public DictionariesAwareViewModel(DictionaryRegistry dictionaryRegistry)
		{
			_dictionaryRegistry = dictionaryRegistry;
		}
	}

}
