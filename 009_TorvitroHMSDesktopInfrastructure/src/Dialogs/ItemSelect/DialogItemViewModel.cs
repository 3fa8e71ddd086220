/*
 * Holds one choice for the item-selection dialog: an identifier fixed at construction and a
 * display name that can be changed later.
 */
using Quirco.Common.Mvvm.ViewModels;
using SharpWcf;

namespace Torvitro.HMS.Desktop.Infrastructure.Dialogs.ItemSelect
{
    
    public class DialogItemViewModel
    {
        public string Id { get; }
        public string Name { get; set; }

        public DialogItemViewModel(string id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
