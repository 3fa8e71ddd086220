// Stand-in for Prism.Core 6 (Prism.Events).
namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }
}
