using System.Linq;
using System.Threading;
using Torvitro.HMS.BL.Contracts.Security;
using Torvitro.HMS.Desktop.Infrastructure.Events;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Security
{
    /// <summary>
    /// Holds the logged-in principal (also as the thread principal) and the property the user works
    /// in; the property follows CurrentPropertyChanged.
    /// </summary>
    public class ClientSecurityContext : IClientSecurityContext
    {
        private TorvitroPrincipal _currentPrincipal;

        public ClientSecurityContext(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<CurrentPropertyChanged>().Subscribe(id => CurrentPropertyId = id, true);
        }

        public TorvitroPrincipal CurrentPrincipal
        {
            get { return _currentPrincipal ?? Thread.CurrentPrincipal as TorvitroPrincipal; }
            set
            {
                _currentPrincipal = value;
                Thread.CurrentPrincipal = value;
                // A user allowed only in other properties starts in the first of his own.
                if (value?.PropertyIds != null && value.PropertyIds.Any() && !value.PropertyIds.Contains(CurrentPropertyId))
                    CurrentPropertyId = value.PropertyIds.First();
            }
        }

        public long CurrentPropertyId { get; private set; }
    }
}
