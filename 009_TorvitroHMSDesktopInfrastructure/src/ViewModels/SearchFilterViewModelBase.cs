/*
 * Holds a search filter model that starts as a fresh TModel and lets callers reset it through a
 * hook, then notify listeners.
 */
using System;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
	public class SearchFilterViewModelBase<TModel> : ContextAwareViewModel<TModel>, ISearchFilterViewModel where TModel : new()
	{
		public SearchFilterViewModelBase(ViewModelContext context) : base(context)
		{
			UpdateModel(new TModel());
		}

		public void ResetFilter()
		{
			// The derived reset runs first, so FilterReset handlers see the filter already
			// cleared.
			DoResetFilter();
			if (FilterReset != null)
				FilterReset(this, EventArgs.Empty);
		}

		protected virtual void DoResetFilter()
		{
		}

		public event EventHandler FilterReset;
	}
}
