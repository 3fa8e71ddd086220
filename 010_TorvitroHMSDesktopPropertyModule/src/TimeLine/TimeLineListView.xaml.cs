/*
 * Code-behind for the timeline list view, plus two helpers. A button opens the scheduler in a
 * maximized, topmost window that shares this view's data context and resources. A static field
 * keeps that window to one at a time across all view instances until it closes. RemoveChildHelper
 * detaches an element from its supported container, and the template selector picks compact, full
 * or repair content for horizontal appointments.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;
using SelectionChangedEventArgs = System.Windows.Controls.SelectionChangedEventArgs;
using ScheduleViewType =DevExpress.XtraScheduler.ViewType;
using Torvitro.HMS.Desktop.BookingScheduler;
using Torvitro.HMS.Desktop.PropertyModule;
using Torvitro.HMS.Desktop.PropertyModule.RoomsTimeLine;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine.Converters;
using Torvitro.HMS.Desktop.PropertyModule.TimeLine.Events;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Scheduler;
using DevExpress.Xpf.Scheduler.Drawing;
using Prism.Events;
using Torvitro.HMS.Events;


namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
	[ExcludeFromCodeCoverage]
	public partial class TimeLineListView
	{
		/// <summary>
		/// Static, so every instance of the view sees the same window; it is non-null only while a
		/// pop-out window is open.
		/// </summary>
		public static Window window = null;
		public TimeLineListView()
		{
			InitializeComponent();
		}

		
		
		private void ViewModes2_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Tells the embedded scheduler to redo its sizing when the view mode selection
			// changes.
			SchedulerWithCheckAll.Resized();
		}
		
		private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
		{
			// Clicks while a window is open do nothing, and that window is not brought to the
			// front.
			if (window == null)
			{
				window = new Window()
				{
					WindowStyle = WindowStyle.SingleBorderWindow,
					ResizeMode = ResizeMode.CanResizeWithGrip,
					Left = 0,
					Top = 0,
					WindowState = WindowState.Maximized,
					Topmost = true,
					Content = new NewSchedulerWithCheckAll(),
					DataContext = this.DataContext,
					Resources = this.Resources
				};
				window.Closing += Window_Closing;
				window.Show();
			}
		}

		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// Clearing the field lets the next click open a fresh window.
			window = null;
		}
	}

	public static class RemoveChildHelper
	{
		// https://stackoverflow.com/questions/1024505/wpf-remove-a-control-from-the-logical-tree

		public static void RemoveChild(this DependencyObject parent, UIElement child)
		{
			// Panels remove the child from Children; decorators, content presenters and content
			// controls clear their slot only when it holds this child; any other parent is left
			// unchanged.
			var panel = parent as Panel;
			if (panel != null)
			{
				panel.Children.Remove(child);
				return;
			}

			var decorator = parent as Decorator;
			if (decorator != null)
			{
				if (decorator.Child == child)
				{
					decorator.Child = null;
				}
				return;
			}

			var contentPresenter = parent as ContentPresenter;
			if (contentPresenter != null)
			{
				if (contentPresenter.Content == child)
				{
					contentPresenter.Content = null;
				}
				return;
			}

			var contentControl = parent as ContentControl;
			if (contentControl != null)
			{
				if (contentControl.Content == child)
				{
					contentControl.Content = null;
				}
				return;
			}
		}
	}

	public class HorizontalAppointmentContentTemplateSelector : DataTemplateSelector
	{
		public DataTemplate ResCompact{ get; set; }
		public DataTemplate ResFull { get; set; }
		public DataTemplate Repair { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			var contentControl = item as VisualHorizontalAppointmentControl;
			if (contentControl != null)
			{
				var roomTimeLineViewModel = contentControl.ViewInfo.CustomViewInfo as RoomTimeLineViewModel;
				if (roomTimeLineViewModel != null)
				{
					if (roomTimeLineViewModel.ReservationInfo != null)
					{
							// A TimelineCompactMode setting of 2 selects the compact reservation
							// template; any other setting uses the full one.
							if (PropertyModuleSettings.Default.TimelineCompactMode != 2)
							{
								return ResFull;
							}
							return ResCompact;
					}
						// Entries without reservation info use the repair template; items that are
						// not horizontal appointment controls over a RoomTimeLineViewModel fall
						// through to the base selector.
						return Repair;
				}
			}

			return base.SelectTemplate(item, container);
		}
	}
}
