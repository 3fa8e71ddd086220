// Stand-in for the Quirco common library: typed reads of a configuration section's values.
using Microsoft.Extensions.Configuration;

namespace Quirco.Common.Infrastructure.Configuration
{
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// The value converted to T, or defaultValue when the key is absent.
        /// </summary>
        public static T Get<T>(this IConfiguration configuration, string key, T defaultValue)
        {
            return configuration[key] == null ? defaultValue : configuration.GetValue(key, defaultValue);
        }
    }
}
