namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// One named badge value, for example the wait-list count of a day.
    /// </summary>
    public class ResourceIndicator<T>
    {
        public ResourceIndicator(string name, T value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public T Value { get; }

        public override string ToString()
        {
            return Name + ": " + Value;
        }
    }
}
