/*
 * Adds to the security context the current property's dictionary record, its guest classes and the
 * dictionaries themselves.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Security
{
    /// <summary>
    /// Контекст клиента: пользователь и текущий отель
    /// </summary>
    public interface IClientContext : IClientSecurityContext
    {
        PropertyViewModel CurrentProperty { get; }

        IEnumerable<GuestClassViewModel> CurrentPropertyGuestClasses { get; }

        DictionaryRegistry Dictionaries { get; }
    }
}
