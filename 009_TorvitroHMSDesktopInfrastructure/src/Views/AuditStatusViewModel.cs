/*
 * Tracks whether the current property's last night audit failed, and tells the user when an audit
 * starts, completes or fails. On construction it loads the last audit log through the task
 * manager. It reloads that log whenever the server reports a change to the Property dictionary,
 * and it also listens for audit events pushed from the server. Both paths set AuditHasErrors,
 * which the bound view shows, and both handlers run on the UI thread.
 */
using System;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Events;
using Torvitro.HMS.Shared;
using Prism.Events;
using CommonServiceLocator;
using Unity;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Events;
using Quirco.SimpleLocalizer;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    public class AuditStatusViewModel : ViewModel
    {
        private readonly ViewModelContext _context;
        private readonly DictionaryRegistry _dictionaries;
        private readonly NotificationsManager _notificationsManager;
	    private readonly IPropertyServiceAsync _propertyService;

        public AuditStatusViewModel(ViewModelContext context, DictionaryRegistry dictionaries, NotificationsManager notificationsManager, INotificationServiceAsync notificationService, IPropertyServiceAsync propertyService, IEventAggregator eventAggregator)
        {
	        _context = context;
	        _dictionaries = dictionaries;
	        _notificationsManager = notificationsManager;
	        _propertyService = propertyService;

	        // The initial status comes from the server's last audit log for the current property;
	        // later changes arrive through the two subscriptions below.
	        RefreshAuditStatus();
	        eventAggregator.GetEvent<DictionariesChangedOnServer>()
		        .Subscribe(types =>
		        {
			        // The event carries the full type names of the changed dictionaries, and only
			        // a change to Property triggers a reload.
			        if (types.Contains(typeof(Property).FullName))
			        {
				        RefreshAuditStatus();
			        }
		        }, ThreadOption.UIThread);
	        eventAggregator.GetEvent<ServerEvent<AuditEvent>>()
		        .Subscribe(OnAuditEventReceived, ThreadOption.UIThread);
	        // Subscribes to AuditEvent at the notification service after the local handler for
	        // those events is already in place.
	        notificationService.Subscribe<AuditEvent>();
        }


        private void OnAuditEventReceived(AuditEvent obj)
        {
            switch (obj.Status)
            {
                case AuditStatus.Started:
                    // The start message names the user who began the audit, looked up in the user
                    // dictionary by the event's UserId, and shows the date carried by the event.
                    _notificationsManager.Show(
                        NotificationLevel.Error,
                        $"{("Night audit".Loc())}: {obj.Date}",
                        $"{"Attention".Loc()}, {_dictionaries.User.Get(obj.UserId).LastNameWithInitials} {"has started the procedure of night audit. We recommend to stop working, to close the reservations and wait until it finishes".Loc()}"
                    );
                    break;
                case AuditStatus.Completed:
                    // The completion title shows the local time at which the event was handled,
                    // not a date taken from the event.
                    _notificationsManager.Show(
                        NotificationLevel.Success,
                        $"{"Night audit".Loc()}: {DateTime.Now}",
                        "Night audit successfully completed".Loc()
                    );
                    break;
                case AuditStatus.Error:
                    _notificationsManager.Show(
                        NotificationLevel.Error,
                        "Night audit".Loc(),
                        "AuditNotCompleted".Loc()
                    );
                    break;
            }
            // Any status other than Error, including Started and Completed, clears the flag.
            AuditHasErrors = obj.Status == AuditStatus.Error;
        }

        private void RefreshAuditStatus()
        {
            _context.TaskManager.Execute(new Operation<PropertyAuditLog>(
                "Loading night audit status".Loc(),
                _propertyService.GetLastAuditLogAsync(_context.SecurityContext.CurrentPropertyId), true), 
                OnLastAuditInfoLoaded);
        }

	    private bool _auditHasErrors;

	    public bool AuditHasErrors
	    {
		    get { return _auditHasErrors; }
		    private set
		    {
			    _auditHasErrors = value;
			    OnPropertyChanged("AuditHasErrors");
		    }
	    }

	    private void OnLastAuditInfoLoaded(PropertyAuditLog obj)
	    {
		    // The loaded log follows the same rule: only an Error status sets the flag.
		    AuditHasErrors = obj.PropertyAuditStatus == PropertyAuditStatus.Error;
		}
    }
}
