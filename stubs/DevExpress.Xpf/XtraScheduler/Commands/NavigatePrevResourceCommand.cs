// Stand-in for the DevExpress scheduler NavigatePrevResourceCommand (commercial control): scrolls
// the scheduler's resources one back while the first shown is not the first one.
using DevExpress.Xpf.Scheduler;

namespace DevExpress.XtraScheduler.Commands
{
    public class NavigatePrevResourceCommand
    {
        private readonly SchedulerControl _control;

        public NavigatePrevResourceCommand(SchedulerControl control)
        {
            _control = control;
        }

        public bool CanExecute()
        {
            return _control.FirstVisibleResourceIndex > 0;
        }

        public void Execute()
        {
            if (CanExecute())
                _control.FirstVisibleResourceIndex--;
        }
    }
}
