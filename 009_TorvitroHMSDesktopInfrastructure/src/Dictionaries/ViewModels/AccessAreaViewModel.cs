/*
 * Wraps an AccessArea entity for dictionary editing and exposes its LockCode for binding. Reads
 * and writes go straight to Model, and a change notification follows each real change.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class AccessAreaViewModel : PropertySpecificDictionaryViewModel<AccessArea>
    {
        #region Properties

        /// <summary>
        /// LockCode
        /// </summary>
        public string LockCode
        {
            get { return Model.LockCode; }
            set
            {
                // C# string equality is ordinal, so an identical code, or null replaced by null,
                // returns here before anything is written or announced.
                if (Model.LockCode == value)                
                    return;
                
                Model.LockCode = value;
                OnPropertyChanged(() => LockCode);
            }
        }

        #endregion Properties

        #region Constructor

        public AccessAreaViewModel(AccessArea model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion Constructor
    }
}
