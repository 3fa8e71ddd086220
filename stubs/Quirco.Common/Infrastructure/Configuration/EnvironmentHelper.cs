// Stand-in for the Quirco framework (Quirco.Common): facts about the running program.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Quirco.Common.Infrastructure.Configuration
{
    public static class EnvironmentHelper
    {
        /// <summary>The folder of the program's executable.</summary>
        public static string CurrentProcessFolder => Path.GetDirectoryName(Environment.ProcessPath) ?? AppContext.BaseDirectory;

        /// <summary>
        /// The name of the machine-specific form of a setting ("ConnectionString_HOST" on the
        /// machine HOST); callers fall back to the plain name when it is not set.
        /// </summary>
        public static string FixupConfigParameterName(string parameterName)
        {
            return parameterName + "_" + Environment.MachineName;
        }

        /// <summary>Name and version of the assembly that declares <paramref name="type"/>.</summary>
        public static AssemblyName GetVersionInfo(Type type)
        {
            return type.Assembly.GetName();
        }

        /// <summary>Starts the program again with the same arguments and ends this instance.</summary>
        public static void RestartApplication()
        {
            var arguments = Environment.GetCommandLineArgs();
            var start = new ProcessStartInfo(Environment.ProcessPath);
            for (var i = 1; i < arguments.Length; i++)
                start.ArgumentList.Add(arguments[i]);
            Process.Start(start);
            Environment.Exit(0);
        }
    }
}
