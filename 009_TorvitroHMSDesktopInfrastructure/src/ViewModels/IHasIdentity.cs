namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// View model of something that files (attachments, links) can be kept under.
    /// </summary>
    public interface IHasIdentity
    {
        Identity Identity { get; }

        ViewModelContext Context { get; }
    }
}
