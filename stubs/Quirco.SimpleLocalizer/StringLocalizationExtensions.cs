// Stand-in for Quirco.SimpleLocalizer: the extension form, "text".Loc().
using System.Reflection;

namespace Quirco.SimpleLocalizer
{
    public static class StringLocalizationExtensions
    {
        public static string Loc(this string key)
        {
            return SimpleLocalizer.Instance.GetLocalizedValue(key, Assembly.GetCallingAssembly());
        }

        public static string LocFormat(this string format, params object[] args)
        {
            return string.Format(SimpleLocalizer.Instance.GetLocalizedValue(format, Assembly.GetCallingAssembly()), args);
        }
    }
}
