// Stand-in for the Quirco common library: which kinds of change a compared value holds,
// itself or below it.
namespace Quirco.Common.Infrastructure.ObjectCompare
{
    public class ObjectInfo
    {
        public bool HasAdded { get; set; }

        public bool HasRemoved { get; set; }

        public bool HasChanged { get; set; }

        public bool HasUnchanged { get; set; }
    }
}
