/*
 * Pairs a user with the number of tasks assigned to them, for display in a list of possible repair
 * assignees.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
using LocServ = Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.PropertyModule.RepairRequests
{
    public class RepairAssigneeViewModel : ViewModel
    {
        public RepairAssigneeViewModel(UserViewModel user, int assignedTasks)
        {
            User = user;
            AssignedTasks = assignedTasks;
        }

        public int AssignedTasks { get; }

        public UserViewModel User { get; }
        
        public override string ToString()
        {
            // The localized pattern puts the user's own ToString text in {0} and the task count in
            // {1}.
            return LocServ.LocFormat("{0} [{1} task(s)]", User, AssignedTasks);
        }
        
    }
}
