/*
 * Attached property that lets a binding drive a DevExpress TimelineView: each new TimeLineViewMode
 * switches the month, day and hour scales on or off, sets the day label format and sets the
 * interval count.
 */
using System.Windows;
using Torvitro.HMS.Desktop.BookingScheduler;
using DevExpress.XtraScheduler;

namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
	// http://stackoverflow.com/questions/26616960/bind-scheduler-properties-in-mvvm-environment

    public class TimelineModeHelper : DependencyObject
    {
        public static readonly DependencyProperty TimelineModeProperty = DependencyProperty.RegisterAttached(
            "TimelineMode", typeof(TimeLineViewMode), typeof(TimelineModeHelper), 
            new PropertyMetadata(null, OnTimelineModeChanged));

        public static TimeLineViewMode GetTimelineMode(DependencyObject obj)
        {
            return (TimeLineViewMode)obj.GetValue(TimelineModeProperty);
        }

        public static void SetTimelineMode(DependencyObject obj, TimeLineViewMode value)
        {
            obj.SetValue(TimelineModeProperty, value);
        }

        private static void OnTimelineModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        	var timelineView = d as DevExpress.Xpf.Scheduler.TimelineView;
        	var newValue = e.NewValue as TimeLineViewMode;

			// A null mode leaves the view unchanged. Scales are addressed by position, so the
			// target must be a TimelineView with month, day and hour scales at indexes 0, 1 and 2.
			if (newValue == null)
			{
				return;
			}

			timelineView.Scales[0].Enabled = newValue.TimeScaleMonth;
			timelineView.Scales[1].Enabled = newValue.TimeScaleDay;

			timelineView.Scales[1].DisplayFormat = newValue.DayDisplayFormat;
			timelineView.Scales[2].Enabled = newValue.TimeScaleHour;

			timelineView.IntervalCount = newValue.IntervalCount;
		}
    }
}
