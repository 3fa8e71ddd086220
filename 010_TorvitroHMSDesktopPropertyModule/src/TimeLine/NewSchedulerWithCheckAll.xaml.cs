/*
 * A WPF scheduler control that passes the user's actions to the TimeLineListViewModel held in
 * DataContext. A scheduler selection becomes that view model's SelectedSlot. Timeline scrolling
 * restarts a one-second DispatcherTimer, so the view model's date range is reset only once
 * scrolling pauses. Reservations with Reservation or WaitList status can be dragged, and the drop
 * is handed to MoveBooking. The vertical scroll offset is saved in the view model and restored
 * when the scroll viewer loads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.BookingScheduler.Behaviors;
using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
using Torvitro.HMS.Desktop.RevenueManagement;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using SelectionChangedEventArgs = Torvitro.HMS.Desktop.BookingScheduler.SelectionChangedEventArgs;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine {
    public partial class NewSchedulerWithCheckAll : UserControl {
        /// <summary>
        /// Carries only a begin and an end, so a drag target keeps the source stay's time span.
        /// </summary>
        private class MovableAppointment: IAppointment {
            public MovableAppointment(DateTime begin, DateTime end) {
                Begin = begin;
                End = end;
            }

            public DateTime Begin { get; }
            public DateTime End { get; }
        }

        #region Private
        /// <summary>
        /// Null when DataContext is not a TimeLineListViewModel; the selection handler casts
        /// DataContext directly instead.
        /// </summary>
        private TimeLineListViewModel ViewModel => DataContext as TimeLineListViewModel;

        #endregion

        private DispatcherTimer _timelineScrollTimer;
        public NewSchedulerWithCheckAll() {
            InitializeComponent();

            // The timer does not tick until SchedulerOnTimelineScroll starts it.
            _timelineScrollTimer = new DispatcherTimer();
            _timelineScrollTimer.Stop();
            _timelineScrollTimer.Tick += TimelineScrollTimerTick;
            _timelineScrollTimer.Interval = TimeSpan.FromSeconds(1);

            Scheduler.TimelineScroll += SchedulerOnTimelineScroll;
            Scheduler.SelectionChanged += SchedulerOnSelectionChanged;
        }

        /// <summary>
        /// A selection becomes a slot with its start, its end and the room id of its resource; a
        /// cleared selection sets SelectedSlot to null.
        /// </summary>
        private void SchedulerOnSelectionChanged(object sender, SelectionChangedEventArgs args) {
            if (args.Selection.HasValue) {
                var selection = args.Selection.Value;
                ((TimeLineListViewModel)DataContext).SelectedSlot = new TorvitroSlot(selection.StartDate, selection.EndDate,
                    ((RoomInfoViewModel)selection.Resource).RoomId);
            }
            else {
                ((TimeLineListViewModel)DataContext).SelectedSlot = null;
            }
        }



        private void SchedulerOnTimelineScroll(object sender, TimelineScrollEventArgs e) {
            // Stopping and starting restarts the one-second countdown, so scroll events 0.4
            // seconds apart over three seconds cause one reload, one second after the last event.
            _timelineScrollTimer.Stop();
            _timelineScrollTimer.Start();
        }

        public void Resized() {
        }

        /// <summary>
        /// Stopped first so the timer fires once per pause; doRefresh makes the view model reload
        /// when the range has changed.
        /// </summary>
        private void TimelineScrollTimerTick(object sender, EventArgs e) {
            _timelineScrollTimer.Stop();
            ViewModel?.SetDateRange(Scheduler.StartDate, Scheduler.EndDate, doRefresh: true);
        }


        /// <summary>
        /// Only Reservation and WaitList stays get a movable target that changes the start date;
        /// the event args of other appointments are left as they arrive.
        /// </summary>
        private void SchedulerOnAppointmentMoving(object sender, AppointmentMovingEventArgs e) {
            var sourceAppointment = (RoomTimeLineViewModel)e.SourceAppointment;
            if (sourceAppointment.ReservationInfo?.Status == ReservationStatus.Reservation
                || sourceAppointment.ReservationInfo?.Status == ReservationStatus.WaitList) {
                e.TargetAppointment = new MovableAppointment(sourceAppointment.Begin, sourceAppointment.End);
                e.MoveMode = AppointmentMoveMode.ChangeStartDate;
            }
        }

        private void SchedulerOnAppointmentMoved(object sender, AppointmentMovedEventArgs e) {
            var vm = ViewModel;
            var reservationInfo = ((RoomTimeLineViewModel) e.SourceAppointment).ReservationInfo;
            if (reservationInfo == null) {
                return;
            }
            long stayId = reservationInfo.Id;
            // A null room id is passed when the drop lands on the same resource object, so
            // MoveBooking receives a new room only when the room changed.
            long? roomId = ReferenceEquals(e.TargetResource, e.SourceResource) ? (long?) null : ((RoomInfoViewModel) e.TargetResource).RoomId;
            // The new range keeps the target's length: a 3-day stay dropped on the 15th becomes
            // the 15th to the 18th.
            vm.MoveBooking(stayId, roomId, new DateRange(e.TargetAppointmentBegin, e.TargetAppointmentBegin + (e.TargetAppointment.End - e.TargetAppointment.Begin)));
        }

        private void Scheduler_ScrollChanged(object sender, ScrollChangedEventArgs e) {
            // Saves the offset only once the scroll viewer has loaded, so scroll events during
            // loading do not replace the stored value.
            if (ViewModel != null && Scheduler.ScrollViewerIsLoaded) {
                ViewModel.ScrollViewerVerticalOffset = e.VerticalOffset;
            }
        }

        private void Scheduler_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // The restore handler is attached only when the new DataContext has the same runtime
            // type as the current view model; otherwise it is detached.
            if (e.NewValue != null && ViewModel != null && e.NewValue.GetType() == ViewModel.GetType()) {
                Scheduler.ScrollViewerLoaded += Scheduler_ScrollViewerLoaded;
            } else {
                Scheduler.ScrollViewerLoaded -= Scheduler_ScrollViewerLoaded;
            }
        }

        private void Scheduler_ScrollViewerLoaded(object sender, EventArgs e) {
            Scheduler.ScrollToVerticalOffset(ViewModel.ScrollViewerVerticalOffset);
        }

    }
}
