// Stand-in for the Quirco MVVM framework: lets an owner react to the property changes of a view
// model it creates, inline where it creates it.
using System;

namespace Quirco.Common.Mvvm.ViewModels
{
    public static class ViewModelExtensions
    {
        /// <summary>
        /// Calls the callback with the name of each changed property; returns the view model.
        /// </summary>
        public static ViewModel WithPropertyChangedCallback(this ViewModel viewModel, Action<string> callback)
        {
            viewModel.PropertyChanged += (s, e) => callback(e.PropertyName);
            return viewModel;
        }
    }
}
