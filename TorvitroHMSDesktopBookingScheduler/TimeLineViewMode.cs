namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// A view of the timeline: its length in days (IntervalCount), its cell length and the header
    /// scales it shows. Without a timescale the Day view has hour cells and the others day cells.
    /// </summary>
    public class TimeLineViewMode
    {
        public TimeLineViewMode(TimelineViewDefinition def, Timescale? timescale = null)
        {
            Def = def;
            Timescale = timescale ?? (def == TimelineViewDefinition.Day ? Timescale.Hours : Timescale.Days);
        }

        public TimelineViewDefinition Def { get; }

        public Timescale Timescale { get; }

        /// <summary>
        /// Days shown: 1 for Day, 7 for Week, 14 for Hours48 (the two-week view), 31 for Month.
        /// </summary>
        public int IntervalCount
        {
            get
            {
                switch (Def)
                {
                    case TimelineViewDefinition.Day:
                        return 1;
                    case TimelineViewDefinition.Week:
                        return 7;
                    case TimelineViewDefinition.Hours48:
                        return 14;
                    default:
                        return 31;
                }
            }
        }

        public bool TimeScaleMonth => Def == TimelineViewDefinition.Month || Def == TimelineViewDefinition.Hours48;

        public bool TimeScaleDay => true;

        public bool TimeScaleHour => Timescale == Timescale.Hours;

        public string DayDisplayFormat => Def == TimelineViewDefinition.Day ? "dddd, d MMMM" : "ddd d";
    }
}
