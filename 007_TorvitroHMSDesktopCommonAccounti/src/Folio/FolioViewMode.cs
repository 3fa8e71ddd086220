/*
 * Describes one selectable folio display mode as a fixed mode value and icon, plus a name that
 * raises a change notification so a bound view refreshes when the name is replaced.
 */
namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    using Quirco.Common.Mvvm.ViewModels;

    public class FolioViewMode : ViewModel
    {
        #region Constructors

        public FolioViewMode(ViewMode mode, string icon, string name)
        {
            Mode = mode;
            Icon = icon;
            Name = name;
        }

        #endregion Constructors

        #region Enumerations

        /// <summary>
        /// Explicit numbers keep each mode's integer value stable if members are reordered.
        /// </summary>
        public enum ViewMode : int
        {
            Transactions = 0,
            Pockets = 1,
            Documents = 2,
        }

        #endregion Enumerations

        #region Properties

        public ViewMode Mode { get; }

        public string Icon { get; }

        private string _name;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // Notifies on every assignment, even when the new name equals the old one.
                OnPropertyChanged(nameof(Name));
            }
        }

        #endregion Properties
    }
}
