// Stand-in for the Quirco Prism extensions: a section of a module shown as a view in the main
// region, with its view model built when first navigated to.
using System;

namespace Quirco.Common.Prism.Navigation.Base
{
    public class ViewNavigationIntent : NavigationIntent
    {
        private readonly Func<object> _viewModelFactory;
        private object _viewModel;
        private string _summary;

        public ViewNavigationIntent(ModuleViewModel owner, string title, string viewName, Func<object> viewModelFactory = null)
            : base(title)
        {
            Owner = owner;
            ViewName = viewName;
            _viewModelFactory = viewModelFactory;
        }

        public ModuleViewModel Owner { get; }

        public string ViewName { get; }

        /// <summary>
        /// Glyph shown beside the section's title.
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Built once, on first use.
        /// </summary>
        public object ViewModel => _viewModel ?? (_viewModel = _viewModelFactory?.Invoke());

        /// <summary>
        /// The section's view model, as the navigated view reads it from the region's context.
        /// </summary>
        public object Context => ViewModel;

        /// <summary>
        /// Short text shown with the title (for example the number of entries), or null.
        /// </summary>
        public string Summary
        {
            get { return _summary; }
            set
            {
                _summary = value;
                OnPropertyChanged();
            }
        }

        public override void Navigate()
        {
            // The navigated view finds this intent (and through it the view model) as the
            // region's context, and shows this section's view model.
            Owner.RegionManager.Regions[ModuleViewModel.ContentRegionName].Context = this;
            Owner.NavigateContent(ViewName, ViewModel, result => { });
        }
    }
}
