/*
 * Wraps a user profile that ties a user to a department, and resolves both through the dictionary
 * registry.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class UserProfileViewModel : DictionariesAwareViewModel<UserProfile>
    {
        #region Constructor

        public UserProfileViewModel(UserProfile model, DictionaryRegistry dictionaryRegistry)
            : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        #endregion Constructor

        public long Id => Model.Id;

        public long DepartmentId
        {
            get { return Model.DepartmentId; }
            set
            {
                // An unchanged department id returns early. Department is not announced when the
                // id changes.
                if (Model.DepartmentId == value)
                    return;

                Model.DepartmentId = value;
                OnPropertyChanged(() => DepartmentId);
            }
        }

        /// <summary>
        /// Reads through the DepartmentId property, so it always follows the stored id.
        /// </summary>
        public DepartmentViewModel Department => Dictionaries.Department.Get(DepartmentId);

        public UserViewModel User => Dictionaries.User.Get(Model.UserId);

        public override string ToString()
        {
            // Returns the user's full name, or null when User is null.
            return User?.FullName;
        }
    }
}
