// Stand-in for the Quirco launcher: compares the version the update service offers with the
// version of the running program.
using System;
using System.Reflection;
using Quirco.Common.Infrastructure.ServiceClient;
using Quirco.Common.Launcher.Shared;
using SharpWcf;

namespace Quirco.Common.Launcher
{
    public class AutoUpdater : BaseServiceClient<IAutoUpdateService>, IAutoUpdater
    {
        public AutoUpdater(ClientFactory clientFactory, IUserCredentialsProvider credentialsProvider)
            : base(clientFactory, credentialsProvider)
        {
        }

        public bool IsUpdateAvailable(out string latestVersion)
        {
            latestVersion = GetChannel().GetCurrentVersion();
            Version latest;
            var current = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            return Version.TryParse(latestVersion, out latest) && latest > current;
        }
    }
}
