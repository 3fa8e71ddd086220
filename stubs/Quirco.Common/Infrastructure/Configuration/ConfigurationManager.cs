// Stand-in for the Quirco framework (Quirco.Common): typed reads of the program's settings. The
// program sets Configuration at start (Microsoft.Extensions.Configuration); keys use ':' between
// sections.
using System;
using Microsoft.Extensions.Configuration;

namespace Quirco.Common.Infrastructure.Configuration
{
    public static class ConfigurationManager
    {
        public static IConfiguration Configuration { get; set; }

        /// <summary>The value converted to <typeparamref name="T"/>, or <paramref name="defaultValue"/> when the key is absent.</summary>
        public static T Get<T>(string key, T defaultValue = default(T))
        {
            if (Configuration == null || Configuration[key] == null)
                return defaultValue;
            return Configuration.GetValue(key, defaultValue);
        }

        public static T GetRequired<T>(string key)
        {
            if (Configuration == null || Configuration[key] == null)
                throw new InvalidOperationException($"The setting '{key}' is missing");
            return Configuration.GetValue<T>(key);
        }
    }
}
