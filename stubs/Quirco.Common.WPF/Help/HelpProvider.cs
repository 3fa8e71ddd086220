// Stand-in for the Quirco WPF library: opens the user help.
using System.Diagnostics;
using Quirco.Common.Infrastructure.Configuration;

namespace Quirco.Common.WPF.Help
{
    public static class HelpProvider
    {
        private static string _helpUri;

        /// <summary>
        /// With no address given, the "HelpUrl" setting is used.
        /// </summary>
        public static void Initialize(string helpUri)
        {
            _helpUri = helpUri ?? ConfigurationManager.Get<string>("HelpUrl", null);
        }

        public static void OpenHelp()
        {
            if (string.IsNullOrEmpty(_helpUri))
                return;
            Process.Start(new ProcessStartInfo(_helpUri) { UseShellExecute = true });
        }
    }
}
