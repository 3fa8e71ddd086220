using System;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    /// <summary>
    /// View model of something that files (attachments, links) can be kept under.
    /// </summary>
    public interface IHasIdentity
    {
        Identity Identity { get; }

        /// <summary>
        /// A second identity the same object is known by, or null.
        /// </summary>
        Identity AlternateIdentity { get; }

        ViewModelContext Context { get; }

        event EventHandler<EventArgs> OnIdentityChanged;
    }
}
