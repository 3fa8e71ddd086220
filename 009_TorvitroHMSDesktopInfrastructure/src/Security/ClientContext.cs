/*
 * Wraps an IClientSecurityContext so it can be bound. The principal and the current property id
 * pass straight through to that context. The current property and its guest classes are looked up
 * in the DictionaryRegistry on every read. Only the constructor that takes an event aggregator
 * subscribes to CurrentPropertyChanged and raises change notifications for CurrentPropertyId and
 * CurrentProperty.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Prism.Events;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.Security
{
    /// <summary>
    /// The security context with the current property looked up in the dictionaries; bindable, and
    /// raised again when the current property changes.
    /// </summary>
    public class ClientContext : ViewModel, IClientContext
    {
        private readonly IClientSecurityContext _securityContext;
        private readonly DictionaryRegistry _dictionaries;

        /// <summary>
        /// A context for one view model, not told of current property changes.
        /// </summary>
        public ClientContext(DictionaryRegistry dictionaries, IClientSecurityContext securityContext)
        {
            _securityContext = securityContext;
            _dictionaries = dictionaries;
        }

        public ClientContext(IClientSecurityContext securityContext, DictionaryRegistry dictionaries, IEventAggregator eventAggregator)
        {
            _securityContext = securityContext;
            _dictionaries = dictionaries;
            // The handler ignores the id the event carries; bindings re-read both values from the
            // security context. Passing true keeps the aggregator holding a strong reference to
            // this handler.
            eventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(id =>
            {
                OnPropertyChanged(nameof(CurrentPropertyId));
                OnPropertyChanged(nameof(CurrentProperty));
            }, true);
        }

        public TorvitroPrincipal CurrentPrincipal
        {
            get { return _securityContext.CurrentPrincipal; }
            set { _securityContext.CurrentPrincipal = value; }
        }

        public long CurrentPropertyId => _securityContext.CurrentPropertyId;

        /// <summary>
        /// Looked up again on every read, so it always follows the security context's current id.
        /// </summary>
        public PropertyViewModel CurrentProperty => _dictionaries.Property.Get(CurrentPropertyId);

        /// <summary>
        /// The query is deferred, so each enumeration re-reads CurrentPropertyId and the
        /// dictionary.
        /// </summary>
        public IEnumerable<GuestClassViewModel> CurrentPropertyGuestClasses => _dictionaries.GuestClass.Where(g => g.PropertyId == CurrentPropertyId);

        public DictionaryRegistry Dictionaries => _dictionaries;
    }
}
