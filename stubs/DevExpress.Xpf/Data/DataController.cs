// Stand-in for the DevExpress data controller (commercial control): finds a grid row's handle,
// its position among the rows the grid shows.
using System.Windows.Controls;

namespace DevExpress.Data
{
    public class DataController
    {
        private readonly ItemsControl _owner;

        public DataController(ItemsControl owner)
        {
            _owner = owner;
        }

        public int FindRowByRowValue(object value)
        {
            return _owner.Items.IndexOf(value);
        }
    }
}
