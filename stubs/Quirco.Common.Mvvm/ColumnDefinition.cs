// Stand-in for the Quirco MVVM framework: a grid column described by a view model, so that
// grids can build their columns from a bound collection.
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Quirco.Common.Mvvm
{
    public class ColumnDefinition : INotifyPropertyChanged
    {
        private bool _isVisible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public object Header { get; set; }

        public TextAlignment HeaderTextAlignment { get; set; }

        public BindingBase DataMemberBinding { get; set; }

        public string UniqueName { get; set; }

        public string CellTemplateName { get; set; }

        public string CellEditTemplateName { get; set; }

        public string CellTemplateSelectorName { get; set; }

        public double Width { get; set; }

        public object Tag { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value)
                    return;
                _isVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsVisible)));
            }
        }
    }
}
