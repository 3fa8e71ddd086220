using System.Windows;
using Torvitro.HMS.Desktop.Helpers;
using Quirco.Common.Entities;
using Quirco.Common.Theming;

namespace Torvitro.HMS.Desktop
{
	/// <summary>
	/// The desktop program: applies the theme saved before the last restart, registers the hms:
	/// link scheme for this user and runs the bootstrapper, which shows the shell and loads the
	/// modules.
	/// </summary>
	public partial class App : Application
	{
		// Kept while the program runs: the event aggregator holds its theme handler only weakly.
		private Bootstrapper _bootstrapper;

		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			var theme = ThemeManager.Instance.FindTheme(Desktop.Properties.Settings.Default.Theme);
			if (theme != null)
				ThemeManager.Instance.ApplyTheme(theme);
			UriSchemeRegistrator.RegisterUriScheme(HyperlinkUri.cTorvitroUriScheme, "Torvitro HMS");
			_bootstrapper = new Bootstrapper();
			_bootstrapper.Run();
		}
	}
}
