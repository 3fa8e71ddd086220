// Stand-in for Prism 6 (Prism.Wpf): what a region keeps about one of its views.
namespace Prism.Regions
{
    internal class ItemMetadata
    {
        public ItemMetadata(object item, string name)
        {
            Item = item;
            Name = name;
        }

        public object Item { get; }

        public string Name { get; }

        public bool IsActive { get; set; }
    }
}
