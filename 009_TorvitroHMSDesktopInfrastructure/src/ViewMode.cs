/*
 * An immutable pairing of a key of any type with an icon and a display name, all set only through
 * the constructor.
 */
namespace Torvitro.HMS.Desktop.Infrastructure
{
    public class ViewMode<T>
    {
        public ViewMode(T key, string icon, string name)
        {
            Key = key;
            Icon = icon;
            Name = name;
        }

        public T Key { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
    }
}
