using System;
using System.Windows.Forms;
using DevExpress.Services;
using DevExpress.Xpf.Scheduler;
using DevExpress.XtraScheduler.Commands;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine {
    public class ScrollResourcesMouseHandler:
        MouseHandlerServiceWrapper {
        private readonly SchedulerControl _control;
        private readonly NavigateNextResourceCommand _nextResource;
        private readonly NavigatePrevResourceCommand _prevResource;

        public ScrollResourcesMouseHandler(SchedulerControl control, IMouseHandlerService service)
            : base(service) {
            _control = control;

            _nextResource = new NavigateNextResourceCommand(control);
            _prevResource = new NavigatePrevResourceCommand(control);

        }


        /// <summary>
        /// One resource step is taken per wheel notch, so a delta of -120 moves one
        /// room forward; a smaller delta, as a touchpad sends, still moves one. Steps the command cannot
        /// execute are skipped.
        /// </summary>
        public override void OnMouseWheel(MouseEventArgs e) {
            for(int i = 0; i < Math.Max(1, Math.Abs(e.Delta) / SystemInformation.MouseWheelScrollDelta); i++) {
                // A negative delta, wheel toward the user, moves to the next resource; a positive
                // delta moves to the previous one.
                if (e.Delta < 0 && _nextResource.CanExecute()) {
                    _nextResource.Execute();
                }

                if (e.Delta > 0 && _prevResource.CanExecute()) {
                    _prevResource.Execute();
                }
            }
        }
    }
}
