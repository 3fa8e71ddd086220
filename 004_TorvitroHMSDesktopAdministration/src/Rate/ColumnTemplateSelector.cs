/*
 * Chooses a cell template for each grid column by looking up a resource from the container
 * control, with the column definition deciding the key.
 */
using System.Windows;
using System.Windows.Controls;

using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Mvvm;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public class ColumnTemplateSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {            
            var o = (Quirco.Common.Mvvm.ColumnDefinition)item;
            
            // Three headers get a key built from the header, e.g. "Package" becomes
            // "PackageColumnTemplate"; others use CellTemplateName.
            if((string)o.Header == "Roomtype" || (string)o.Header == "Package" || (string)o.Header == "RoomAmount")
            {
                return (DataTemplate)((Control)container).FindResource( o.Header + "ColumnTemplate"  );
            }

            return (DataTemplate)((Control)container).FindResource(o.CellTemplateName);
        }
    }
}
