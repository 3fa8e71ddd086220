/*
 * Code-behind for the split-booking dialog: it loads the XAML and writes each change of the
 * control's data context to the trace output for diagnostics.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split
{
	/// <summary>Interaction logic for SplitBookingDialogView.xaml</summary>
	public partial class SplitBookingDialogView : UserControl
	{
		public SplitBookingDialogView()
		{
			InitializeComponent();
			// Subscribing after InitializeComponent means every later DataContext assignment is
			// logged.
			DataContextChanged += OnDataContextChanged;
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			Trace.WriteLine("New data context: " + dependencyPropertyChangedEventArgs.NewValue);
		}
	}
}
