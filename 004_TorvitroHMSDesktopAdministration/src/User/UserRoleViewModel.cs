/*
 * Wraps a user-to-role link, exposing the role and user ids with change notification and resolving
 * the role name from the role dictionary on each read.
 */
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.AdministrationModule.User
{
	public sealed class UserRoleViewModel : DictionariesAwareViewModel<UserRole>
	{
		public UserRoleViewModel(UserRole model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
		{
			UpdateModel(model);
		}

		public string RoleName
		{
			// Single throws unless exactly one dictionary role has this id.
			get { return Dictionaries.Role.Single(r => r.Id == RoleId).Name; }
		}

		public long RoleId
		{
			get { return Model.RoleId; }
			set
			{
				// Equal values return early so no change notification is raised, and UserId below
				// works the same way.
				if (Model.RoleId == value) return;

				Model.RoleId = value;
				OnPropertyChanged("RoleId");
			}
		}

		public long UserId
		{
			get { return Model.UserId; }
			set
			{
				if (Model.UserId == value) return;

				Model.UserId = value;
				OnPropertyChanged("UserId");
			}
		}
	}
}
