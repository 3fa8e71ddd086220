// Stand-in for the Quirco MVVM framework: a key with its display value, for combo boxes.
namespace Quirco.Common.Mvvm.ViewModels
{
    public class DictionaryEnumItem<TKey, TValue>
    {
        public DictionaryEnumItem(TKey key, TValue value, int order = 0)
        {
            Key = key;
            Value = value;
            Order = order;
        }

        public TKey Key { get; }

        public TValue Value { get; }

        /// <summary>
        /// The value as shown to the user.
        /// </summary>
        public string DisplayName => Value?.ToString();

        /// <summary>
        /// Position among the items (an enum's number).
        /// </summary>
        public int Order { get; }

        public override string ToString()
        {
            return Value?.ToString();
        }
    }
}
