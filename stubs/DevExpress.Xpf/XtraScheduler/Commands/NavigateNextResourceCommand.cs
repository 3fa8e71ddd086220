// Stand-in for the DevExpress scheduler NavigateNextResourceCommand (commercial control): scrolls
// the scheduler's resources one forward while there is one after the first shown.
using DevExpress.Xpf.Scheduler;

namespace DevExpress.XtraScheduler.Commands
{
    public class NavigateNextResourceCommand
    {
        private readonly SchedulerControl _control;

        public NavigateNextResourceCommand(SchedulerControl control)
        {
            _control = control;
        }

        public bool CanExecute()
        {
            return _control.FirstVisibleResourceIndex < _control.ResourceItems.Count - 1;
        }

        public void Execute()
        {
            if (CanExecute())
                _control.FirstVisibleResourceIndex++;
        }
    }
}
