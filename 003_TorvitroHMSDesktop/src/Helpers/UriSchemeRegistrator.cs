/*
 * Registers a custom URI scheme for the current user under Software\Classes, so that Windows opens
 * links using that scheme by starting this program with the full URI as its argument.
 */
using Microsoft.Win32;

namespace Torvitro.HMS.Desktop.Helpers
{
	public class UriSchemeRegistrator
	{
		public static void RegisterUriScheme(string uriScheme, string friendlyName)
		{
			using (RegistryKey rkey = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Classes\\" + uriScheme))
			{

				if (rkey != null)
				{
					// The assembly is the .dll; the program started is the .exe beside it.
					var applicationLocation = System.IO.Path.ChangeExtension(typeof(App).Assembly.Location, ".exe");

					// The "URL:" description, together with an empty "URL Protocol" value, marks
					// the key as a protocol handler.
					rkey.SetValue("", "URL:" + friendlyName);
					rkey.SetValue("URL Protocol", "");

					using (RegistryKey defaultIcon = rkey.CreateSubKey("DefaultIcon"))
					{
						defaultIcon.SetValue("", applicationLocation + ",1");
					}

					using (RegistryKey commandKey = rkey.CreateSubKey(@"shell\open\command"))
					{
						commandKey.SetValue("", "\"" + applicationLocation + "\" \"%1\"");
					}
				}
			}
		}
	}
}
