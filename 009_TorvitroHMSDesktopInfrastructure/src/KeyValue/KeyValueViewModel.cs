/*
 * Holds a bindable key/value pair plus an optional EmptyValue, and raises change notifications
 * when any of the three is set through its property. The constructor writes the fields directly,
 * so it raises no notifications, and EmptyValue stays null until it is assigned.
 */
using System.Diagnostics.CodeAnalysis;

using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.KeyValue
{
    public class KeyValueViewModel : ViewModel
    {
        private string _key;
        private object _value;
        private object _emptyValue;

        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                OnPropertyChanged(() => Key);
            }
        }

        public object Value
        {
            get { return _value; }
            set
            {
                _value = value; 
                OnPropertyChanged(()=>Value);
            }
        }

        public object EmptyValue
        {
            get { return _emptyValue; }
            set
            {
                _emptyValue = value;
                OnPropertyChanged(()=>EmptyValue);
            }
        }

        public KeyValueViewModel(string key, object value)
        {
            this._key = key;
            this._value = value;
        }
    }
}
