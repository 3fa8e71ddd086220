/*
 * Draws a date grid with one row per resource and rebuilds it as a whole: a change of a dependency
 * property, of the source collection or of a row's Appointments schedules one background Redraw.
 * Redraw detaches from the old collections, clears both canvases, re-reads the rows and places day
 * labels, grid lines, row headers and appointment bars at positions that X computes from
 * StartDate, the cell length and the control's width. Mouse handling on the body runs as a small
 * state machine. A press on a bar starts a drag only if an AppointmentMoving handler permits it,
 * and a press on an empty cell starts a cell selection. The release ends whichever of the two is
 * active. The committed selection is kept in _selection and redrawn after each rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Torvitro.HMS.Desktop.BookingScheduler.Behaviors;

namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// Timeline of resources: one row a resource, its appointments drawn as bars over the days from
    /// StartDate to EndDate. Dragging over empty cells of a row selects them (SelectionChanged);
    /// dragging a bar moves it when an AppointmentMoving handler allows it (AppointmentMoved);
    /// Shift+wheel scrolls the dates by a day (TimelineScroll), the wheel scrolls the rows.
    /// </summary>
    public class ResourceTimelineView : UserControl
    {
        /// <summary>
        /// Every row has this height; RowAt divides by it and every top position multiplies by it.
        /// </summary>
        private const double RowHeight = 26;
        private const double HeaderHeight = 22;
        /// <summary>
        /// The left strip holds the row headers; X adds this width, so date positions begin to the
        /// right of it.
        /// </summary>
        private const double ResourceColumnWidth = 90;

        public static readonly DependencyProperty ResourcesSourceProperty = DependencyProperty.Register(
            nameof(ResourcesSource), typeof(IEnumerable), typeof(ResourceTimelineView), new PropertyMetadata(null, OnResourcesSourceChanged));

        /// <summary>
        /// Two-way by default, so the StartDate set by a Shift+wheel scroll flows back to the bound
        /// source.
        /// </summary>
        public static readonly DependencyProperty StartDateProperty = DependencyProperty.Register(
            nameof(StartDate), typeof(DateTime), typeof(ResourceTimelineView),
            new FrameworkPropertyMetadata(DateTime.Today, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnLayoutChanged));

        public static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
            nameof(ViewMode), typeof(TimeLineViewMode), typeof(ResourceTimelineView), new PropertyMetadata(null, OnLayoutChanged));

        public static readonly DependencyProperty ResourceTemplateProperty = DependencyProperty.Register(
            nameof(ResourceTemplate), typeof(DataTemplate), typeof(ResourceTimelineView), new PropertyMetadata(null, OnLayoutChanged));

        public static readonly DependencyProperty AppointmentTemplateSelectorProperty = DependencyProperty.Register(
            nameof(AppointmentTemplateSelector), typeof(DataTemplateSelector), typeof(ResourceTimelineView), new PropertyMetadata(null, OnLayoutChanged));

        private readonly Canvas _header = new Canvas { Height = HeaderHeight, ClipToBounds = true };
        private readonly Canvas _body = new Canvas { Background = Brushes.Transparent, ClipToBounds = true };
        private readonly ScrollViewer _scrollViewer;
        /// <summary>
        /// One rectangle is reused for every selection. It does not take hit tests, so presses
        /// reach the cells beneath it.
        /// </summary>
        private readonly Rectangle _selectionMark = new Rectangle { Fill = new SolidColorBrush(Color.FromArgb(80, 30, 144, 255)), IsHitTestVisible = false };
        /// <summary>
        /// The collections currently subscribed to, so Redraw can detach all of them before
        /// subscribing again; without this, handlers would pile up with each redraw.
        /// </summary>
        private readonly List<INotifyCollectionChanged> _watched = new List<INotifyCollectionChanged>();
        /// <summary>
        /// Snapshot of the rows taken at the last Redraw; the row indices used in mouse handling
        /// refer to this list.
        /// </summary>
        private List<IResource> _rows = new List<IResource>();
        /// <summary>
        /// The committed selection; it survives redraws but is cleared when ResourcesSource is
        /// replaced.
        /// </summary>
        private Selection? _selection;
        private bool _redrawPending;

        /// <summary>
        /// -1 means no cell selection is in progress; otherwise it holds the row of the press, and
        /// _selectFrom holds the cell under it.
        /// </summary>
        private int _selectRow = -1;
        private int _selectFrom;
        /// <summary>
        /// Set only while a permitted drag runs: the args of the drag, the bar that follows the
        /// pointer and the press point that drag distances are measured from.
        /// </summary>
        private AppointmentMovingEventArgs _drag;
        private AppointmentBar _dragBar;
        private Point _dragFrom;

        public ResourceTimelineView()
        {
            // The body scrolls only vertically; the dates change through Shift+wheel, and the cell
            // width follows the control's width.
            _scrollViewer = new ScrollViewer
            {
                Content = _body,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled
            };
            var grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(_scrollViewer, 1);
            grid.Children.Add(_header);
            grid.Children.Add(_scrollViewer);
            Content = grid;

            _scrollViewer.Loaded += (s, e) =>
            {
                ScrollViewerIsLoaded = true;
                ScrollViewerLoaded?.Invoke(this, EventArgs.Empty);
            };
            _body.MouseLeftButtonDown += OnBodyMouseDown;
            _body.MouseMove += OnBodyMouseMove;
            _body.MouseLeftButtonUp += OnBodyMouseUp;
            PreviewMouseWheel += OnPreviewMouseWheel;
            // Cell width depends on ActualWidth, so a resize redraws at once.
            SizeChanged += (s, e) => Redraw();
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public event EventHandler<TimelineScrollEventArgs> TimelineScroll;

        public event EventHandler<AppointmentMovingEventArgs> AppointmentMoving;

        public event EventHandler<AppointmentMovedEventArgs> AppointmentMoved;

        public event EventHandler ScrollViewerLoaded;

        /// <summary>The rows: every item that is an IResource.</summary>
        public IEnumerable ResourcesSource
        {
            get { return (IEnumerable)GetValue(ResourcesSourceProperty); }
            set { SetValue(ResourcesSourceProperty, value); }
        }

        /// <summary>The first date shown.</summary>
        public DateTime StartDate
        {
            get { return (DateTime)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        /// <summary>The end of the dates shown: StartDate plus the view's IntervalCount days.</summary>
        public DateTime EndDate => StartDate.AddDays(Mode.IntervalCount);

        /// <summary>Without a view mode the timeline shows a month of days.</summary>
        public TimeLineViewMode ViewMode
        {
            get { return (TimeLineViewMode)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        public DataTemplate ResourceTemplate
        {
            get { return (DataTemplate)GetValue(ResourceTemplateProperty); }
            set { SetValue(ResourceTemplateProperty, value); }
        }

        public DataTemplateSelector AppointmentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(AppointmentTemplateSelectorProperty); }
            set { SetValue(AppointmentTemplateSelectorProperty, value); }
        }

        public bool ScrollViewerIsLoaded { get; private set; }

        public void ScrollToVerticalOffset(double offset)
        {
            _scrollViewer.ScrollToVerticalOffset(offset);
        }

        /// <summary>
        /// A default month view is built anew on each read when ViewMode is null.
        /// </summary>
        private TimeLineViewMode Mode => ViewMode ?? new TimeLineViewMode(TimelineViewDefinition.Month);

        private TimeSpan CellLength => Mode.Timescale == Timescale.Hours ? TimeSpan.FromHours(1) : TimeSpan.FromDays(1);

        /// <summary>
        /// For example, IntervalCount 7 with hourly cells gives 7 × 24 = 168 cells; with daily
        /// cells it gives 7.
        /// </summary>
        private int CellCount => (int)(TimeSpan.FromDays(Mode.IntervalCount).Ticks / CellLength.Ticks);

        /// <summary>
        /// The width left after the header column and a vertical scrollbar is shared evenly by the
        /// cells, never below 1 pixel; for example, ActualWidth 1000, a 17 px scrollbar and 31
        /// cells give (1000 − 90 − 17) / 31 ≈ 28.8.
        /// </summary>
        private double CellWidth => Math.Max(1, (ActualWidth - ResourceColumnWidth - SystemParameters.VerticalScrollBarWidth) / CellCount);

        /// <summary>
        /// The time's distance from StartDate in cells, which may be fractional, times the cell
        /// width; with 30 px daily cells, noon of the second day is 1.5 cells, so 90 + 45 = 135.
        /// </summary>
        private double X(DateTime time)
        {
            return ResourceColumnWidth + (double)(time - StartDate).Ticks / CellLength.Ticks * CellWidth;
        }

        private int CellAt(double x)
        {
            // Clamped to the first and last cell, so a pointer left of the grid or past its end
            // lands on the edge cell.
            return Math.Max(0, Math.Min(CellCount - 1, (int)Math.Floor((x - ResourceColumnWidth) / CellWidth)));
        }

        private DateTime CellStart(int cell)
        {
            return StartDate + TimeSpan.FromTicks(CellLength.Ticks * cell);
        }

        private int RowAt(double y)
        {
            // For example, y 60 with 26 px rows is row 2 when at least three rows exist; above the
            // first row or below the last, the result is -1.
            var row = (int)Math.Floor(y / RowHeight);
            return row >= 0 && row < _rows.Count ? row : -1;
        }

        private static void OnResourcesSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = (ResourceTimelineView)d;
            // The resource of the old selection may not be among the new rows, so the selection is
            // dropped.
            view._selection = null;
            view.ScheduleRedraw();
        }

        private static void OnLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ResourceTimelineView)d).ScheduleRedraw();
        }

        /// <summary>
        /// Changes of the rows or of their appointments arrive one item at a time; they are drawn
        /// once, after the batch.
        /// </summary>
        private void ScheduleRedraw()
        {
            // Only one redraw is queued at a time. The flag is reset just before drawing, so a
            // change made during Redraw queues another.
            if (_redrawPending)
                return;
            _redrawPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                _redrawPending = false;
                Redraw();
            }));
        }

        private void OnWatchedCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ScheduleRedraw();
        }

        private void Redraw()
        {
            // Detaching first keeps only the collections of this drawing subscribed.
            foreach (var watched in _watched)
                watched.CollectionChanged -= OnWatchedCollectionChanged;
            _watched.Clear();
            _header.Children.Clear();
            _body.Children.Clear();

            // Items that are not IResource are skipped, so row indices count resources only.
            _rows = ResourcesSource?.OfType<IResource>().ToList() ?? new List<IResource>();
            Watch(ResourcesSource as INotifyCollectionChanged);
            _body.Height = _rows.Count * RowHeight;

            var mode = Mode;
            // Labels and vertical lines are placed per day even with hourly cells; each label
            // spans up to the next day's X.
            for (var day = 0; day < mode.IntervalCount; day++)
            {
                var date = StartDate.AddDays(day);
                var left = X(date);
                Place(_header, new TextBlock { Text = date.ToString(mode.DayDisplayFormat), Width = X(date.AddDays(1)) - left, TextAlignment = TextAlignment.Center }, left, 2);
                Place(_body, new Rectangle { Width = 1, Height = _body.Height, Fill = Brushes.LightGray, IsHitTestVisible = false }, left, 0);
            }

            for (var row = 0; row < _rows.Count; row++)
            {
                var resource = _rows[row];
                Place(_body, new ContentPresenter { Content = resource, ContentTemplate = ResourceTemplate, Width = ResourceColumnWidth, Height = RowHeight }, 0, row * RowHeight);
                // X(EndDate) includes the header column, so the separator spans the header and the
                // whole grid.
                Place(_body, new Rectangle { Width = Math.Max(0, X(EndDate)), Height = 1, Fill = Brushes.LightGray, IsHitTestVisible = false }, 0, (row + 1) * RowHeight - 1);
                // A row without an appointment collection still gets its header and line, and
                // nothing of it is watched.
                if (resource.Appointments == null)
                    continue;
                Watch(resource.Appointments);
                // Only appointments overlapping the shown range are drawn: one ending exactly at
                // StartDate or starting exactly at EndDate is skipped.
                foreach (var appointment in resource.Appointments.Where(a => a != null && a.End > StartDate && a.Begin < EndDate))
                {
                    // A bar that starts before StartDate is cut at the header column, its right
                    // end is cut at EndDate, and every bar is at least 2 px wide.
                    var left = Math.Max(X(appointment.Begin), ResourceColumnWidth);
                    var bar = new AppointmentBar(appointment, resource, AppointmentTemplateSelector)
                    {
                        Width = Math.Max(2, Math.Min(X(appointment.End), X(EndDate)) - left),
                        Height = RowHeight - 2
                    };
                    Place(_body, bar, left, row * RowHeight + 1);
                }
            }

            // Clearing the body removed the mark, so it is added back last, which places it above
            // the bars.
            _body.Children.Add(_selectionMark);
            ShowSelection(_selection);
        }

        private void Watch(INotifyCollectionChanged collection)
        {
            if (collection == null)
                return;
            collection.CollectionChanged += OnWatchedCollectionChanged;
            _watched.Add(collection);
        }

        private static void Place(Canvas canvas, UIElement element, double left, double top)
        {
            Canvas.SetLeft(element, left);
            Canvas.SetTop(element, top);
            canvas.Children.Add(element);
        }

        /// <summary>
        /// The mark runs from where the row puts the start of the selection to where it puts its
        /// end, for example from the check-in time of the first day to the check-out time of the
        /// day after the last.
        /// </summary>
        private void ShowSelection(Selection? selection)
        {
            // A selection whose resource is no longer among the rows hides the mark instead of
            // failing.
            var row = selection.HasValue ? _rows.IndexOf(selection.Value.Resource) : -1;
            if (row < 0)
            {
                _selectionMark.Visibility = Visibility.Collapsed;
                return;
            }
            var timescale = Mode.Timescale;
            var left = X(selection.Value.Resource.GetSelectionStart(selection.Value.StartDate, timescale));
            var right = X(selection.Value.Resource.GetSelectionEnd(selection.Value.EndDate, timescale));
            Canvas.SetLeft(_selectionMark, left);
            Canvas.SetTop(_selectionMark, row * RowHeight);
            _selectionMark.Width = Math.Max(1, right - left);
            _selectionMark.Height = RowHeight;
            _selectionMark.Visibility = Visibility.Visible;
        }

        private Selection CellSelection(int row, int toCell)
        {
            // The two cells are ordered so that dragging leftwards works, and the end is the start
            // of the cell after the later one; from cell 5 back to cell 3, the selection runs from
            // CellStart(3) to CellStart(6).
            return new Selection(CellStart(Math.Min(_selectFrom, toCell)), CellStart(Math.Max(_selectFrom, toCell) + 1), _rows[row]);
        }

        /// <summary>
        /// The committed selection changes only here, and SelectionChanged is raised even when the
        /// selection is null.
        /// </summary>
        private void SetSelection(Selection? selection)
        {
            _selection = selection;
            ShowSelection(selection);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(selection));
        }

        private void OnBodyMouseDown(object sender, MouseButtonEventArgs e)
        {
            var point = e.GetPosition(_body);
            var bar = FindBar(e.OriginalSource as DependencyObject);
            // A press on a bar never starts a cell selection, even when the drag is refused.
            if (bar != null)
            {
                var args = new AppointmentMovingEventArgs(bar.Appointment, bar.Resource);
                AppointmentMoving?.Invoke(this, args);
                // The drag begins only when a handler has set both a target and a move mode;
                // otherwise the press does nothing.
                if (args.TargetAppointment != null && args.MoveMode != AppointmentMoveMode.None)
                {
                    _drag = args;
                    _dragBar = bar;
                    _dragFrom = point;
                    // Mouse capture keeps move and release events on the body when the pointer
                    // leaves it.
                    _body.CaptureMouse();
                }
                return;
            }

            var row = RowAt(point.Y);
            // A press on the header column or below the last row clears the selection.
            if (row < 0 || point.X < ResourceColumnWidth)
            {
                SetSelection(null);
                return;
            }
            _selectRow = row;
            _selectFrom = CellAt(point.X);
            // Only the one-cell mark is shown here; _selection and SelectionChanged wait for the
            // release.
            ShowSelection(CellSelection(row, _selectFrom));
            _body.CaptureMouse();
        }

        private void OnBodyMouseMove(object sender, MouseEventArgs e)
        {
            var point = e.GetPosition(_body);
            if (_drag != null)
            {
                var row = RowAt(point.Y);
                // The bar follows the pointer in whole cells from the source appointment's begin;
                // over no row, it stays in its last row.
                Canvas.SetLeft(_dragBar, X(_drag.SourceAppointment.Begin) + DraggedCells(point) * CellWidth);
                if (row >= 0)
                    Canvas.SetTop(_dragBar, row * RowHeight + 1);
            }
            else if (_selectRow >= 0)
            {
                ShowSelection(CellSelection(_selectRow, CellAt(point.X)));
            }
        }

        private void OnBodyMouseUp(object sender, MouseButtonEventArgs e)
        {
            var point = e.GetPosition(_body);
            // Capture is released first in either mode.
            _body.ReleaseMouseCapture();
            if (_drag != null)
            {
                var drag = _drag;
                _drag = null;
                var row = RowAt(point.Y);
                // A release outside the rows keeps the source resource as the target.
                var target = row >= 0 ? _rows[row] : drag.SourceResource;
                var cells = DraggedCells(point);
                // A drop on the same row with no whole-cell shift raises nothing.
                if (cells != 0 || !ReferenceEquals(target, drag.SourceResource))
                {
                    // The target appointment's begin is shifted by whole cells; three cells to the
                    // right in a daily view moves it 3 days later.
                    var begin = drag.TargetAppointment.Begin + TimeSpan.FromTicks(CellLength.Ticks * cells);
                    AppointmentMoved?.Invoke(this, new AppointmentMovedEventArgs(drag.SourceAppointment, drag.SourceResource, drag.TargetAppointment, target, begin));
                }
                // The bar goes back to where its data puts it; the owner reloads after the move.
                Redraw();
            }
            else if (_selectRow >= 0)
            {
                var row = _selectRow;
                _selectRow = -1;
                // The selection stays on the row of the press, wherever the pointer ends
                // vertically.
                SetSelection(CellSelection(row, CellAt(point.X)));
            }
        }

        private int DraggedCells(Point point)
        {
            // Rounded to the nearest cell: with 30 px cells, 44 px to the right is 1 cell and 46
            // px is 2.
            return (int)Math.Round((point.X - _dragFrom.X) / CellWidth);
        }

        private static AppointmentBar FindBar(DependencyObject element)
        {
            // Walks up from the clicked element through visual parents, or logical parents for
            // non-visual content, until it reaches a bar or the top; null means the press was not
            // on a bar.
            while (element != null && !(element is AppointmentBar))
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            return (AppointmentBar)element;
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Without Shift, the wheel is left to the scroll viewer, which scrolls the rows.
            if ((Keyboard.Modifiers & ModifierKeys.Shift) == 0)
                return;
            e.Handled = true;
            // Wheel up moves one day earlier and wheel down one day later, whatever the size of
            // the delta; OnLayoutChanged then schedules the redraw.
            StartDate = StartDate.AddDays(e.Delta > 0 ? -1 : 1);
            TimelineScroll?.Invoke(this, new TimelineScrollEventArgs());
        }

        /// <summary>
        /// The bar of one appointment, drawn by the appointment template the selector picks.
        /// </summary>
        private class AppointmentBar : Border
        {
            /// <summary>
            /// The bar keeps its appointment and resource, so a press on it can report where a drag
            /// came from.
            /// </summary>
            public AppointmentBar(IAppointment appointment, IResource resource, DataTemplateSelector templateSelector)
            {
                Appointment = appointment;
                Resource = resource;
                Background = Brushes.LightSteelBlue;
                BorderBrush = Brushes.SteelBlue;
                BorderThickness = new Thickness(1);
                Child = new ContentPresenter { Content = appointment, ContentTemplateSelector = templateSelector };
            }

            public IAppointment Appointment { get; }

            public IResource Resource { get; }
        }
    }
}
