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

        /// <param name="allowNewValue">Text that matches no item may stay in the box.</param>
        /// <param name="converDynamicLookupValueToItem">Load again when the text is cleared, so an
        /// empty text shows items too.</param>
        /// <param name="modelsConverter">Turns the loaded models into the items shown.</param>
        /// <param name="fireOnlyIfReceivedTextChanged">Load only when the text differs from the last
        /// one loaded.</param>
        /// <param name="fireOnlyIfPropChanged">Load only on a change of the text, not on focus.</param>
        /// <param name="convertion">Another name of <paramref name="modelsConverter"/>.</param>
        /// <param name="modelsTransformation">Another name of <paramref name="modelsConverter"/>.</param>
        public AutoCompleteBoxItemsViewModel(ITaskManager taskManager, Func<string, Operation<IEnumerable>> GetModelsOperationBuilder,
            bool allowNewValue = false, bool converDynamicLookupValueToItem = false, Func<IEnumerable<object>, IEnumerable> modelsConverter = null,
            bool fireOnlyIfReceivedTextChanged = false, bool fireOnlyIfPropChanged = false, Func<IEnumerable<object>, IEnumerable> convertion = null,
            bool canSearchNotEmptyQueryOnly = false, bool canSearchByEnter = false, Func<IEnumerable<object>, IEnumerable> modelsTransformation = null)
        {
            CanSearchByEnter = canSearchByEnter;
            CanSearchNotEmptyQueryOnly = canSearchNotEmptyQueryOnly;
            _taskManager = taskManager;
            _operationBuilder = GetModelsOperationBuilder;
            AllowNewValue = allowNewValue;
            RefreshIfEmpty = converDynamicLookupValueToItem;
            FireOnlyIfReceivedTextChanged = fireOnlyIfReceivedTextChanged;
            FireOnlyIfPropChanged = fireOnlyIfPropChanged;
            _converter = modelsConverter ?? convertion ?? modelsTransformation;
        }

        public bool AllowNewValue { get; }

        /// <summary>
        /// Nothing is loaded for an empty text.
        /// </summary>
        public bool CanSearchNotEmptyQueryOnly { get; }

        /// <summary>
        /// The box loads the items for its text when Enter is pressed.
        /// </summary>
        public bool CanSearchByEnter { get; }

        public bool RefreshIfEmpty { get; }

        public bool FireOnlyIfReceivedTextChanged { get; }

        public bool FireOnlyIfPropChanged { get; }

        /// <summary>
        /// Nothing is loaded for a text shorter than this.
        /// </summary>
        public int MinLettersToSearch { get; set; }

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
            if (FireOnlyIfReceivedTextChanged && _lastText != null && text == _lastText)
                return;
            if (CanSearchNotEmptyQueryOnly && string.IsNullOrEmpty(text))
                return;
            if ((text?.Length ?? 0) < MinLettersToSearch)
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
