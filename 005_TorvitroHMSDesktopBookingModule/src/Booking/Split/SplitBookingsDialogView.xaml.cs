/*
 * Code-behind for the split-bookings dialog view: it loads the XAML markup and writes each new
 * data context to the trace output.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Prism.Commands;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels;
using System.Diagnostics;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split
{
	public partial class SplitBookingsDialogView : UserControl
	{

		public SplitBookingsDialogView()
		{
			InitializeComponent();

			// Subscribing here means every later DataContext assignment, including the first one
			// from the hosting view, is reported by OnDataContextChanged.
			DataContextChanged +=new DependencyPropertyChangedEventHandler(OnDataContextChanged);
		}

		void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			// Only the new value is traced, through its ToString; a null context gives just the
			// prefix.
			Trace.WriteLine("New data context: " + dependencyPropertyChangedEventArgs.NewValue);
		}
	}
}
