// Stand-in for Quirco.SimpleLocalizer: plain static helpers, imported with `using static`.
using System.Reflection;

namespace Quirco.SimpleLocalizer
{
    public static class SimpleLocalizerMixin
    {
        public static string Loc(string key)
        {
            return SimpleLocalizer.Instance.GetLocalizedValue(key, Assembly.GetCallingAssembly());
        }

        public static string Loc(string format, params object[] args)
        {
            return string.Format(SimpleLocalizer.Instance.GetLocalizedValue(format, Assembly.GetCallingAssembly()), args);
        }

        public static string LocFormat(string format, params object[] args)
        {
            return string.Format(SimpleLocalizer.Instance.GetLocalizedValue(format, Assembly.GetCallingAssembly()), args);
        }
    }
}
