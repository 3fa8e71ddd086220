// Stand-in for the Quirco WPF library: items offered by an auto-complete box, loaded through an
// operation for the text typed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;

namespace Quirco.Common.WPF.Behaviours
{
    public class AutoCompleteBoxItemsViewModel : ViewModel
    {
        private readonly ITaskManager _taskManager;
        private readonly Func<string, Operation<IEnumerable>> _operationBuilder;
        private readonly Func<IEnumerable<object>, IEnumerable> _converter;
        private IEnumerable _items;
        private string _lastText;

        /// <param name="refreshIfEmpty">Load again when the text is cleared.</param>
        /// <param name="refreshOnFocus">Load again when the box gets the focus.</param>
        /// <param name="converter">Turns the loaded models into the items shown.</param>
        public AutoCompleteBoxItemsViewModel(ITaskManager taskManager, Func<string, Operation<IEnumerable>> operationBuilder,
            bool refreshIfEmpty = false, bool refreshOnFocus = false, Func<IEnumerable<object>, IEnumerable> converter = null)
        {
            _taskManager = taskManager;
            _operationBuilder = operationBuilder;
            RefreshIfEmpty = refreshIfEmpty;
            RefreshOnFocus = refreshOnFocus;
            _converter = converter;
        }

        public bool RefreshIfEmpty { get; }

        public bool RefreshOnFocus { get; }

        public IEnumerable Items
        {
            get { return _items; }
            private set
            {
                _items = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Loads the items for the text; an answer for an older text than the last one asked for is
        /// dropped.
        /// </summary>
        public void BeginPopulating(string text)
        {
            if (string.IsNullOrEmpty(text) && !RefreshIfEmpty && _lastText != null)
                return;
            _lastText = text;
            _taskManager.Execute(_operationBuilder(text), items =>
            {
                if (text != _lastText)
                    return;
                Items = items == null ? null : _converter != null ? _converter(items.Cast<object>()) : items;
            });
        }
    }
}
