/*
 * Maps a save notification to the wizard step that lets the user settle duplicates. Company
 * duplicates get one step view model and guest profile duplicates another, while any other id
 * yields null.
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Operations;

namespace Torvitro.HMS.Desktop.ClientsModule
{
	public class ClientsModuleStepsBuilder : INotifyableOperationsStepsBuilder
	{
		#region INotifyableOperationsStepsBuilder Members

		public NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object context)
		{
			switch (notification.Id)
			{
				case "company_duplicate":
					{
						// The cast assumes a company duplicate always arrives in a container for a
						// company save request; any other container type throws
						// InvalidCastException.
						var notificationContainerModel = (NotificationContainer<BL.Contracts.CompanyProfileSaveRequest>)notificationContainer;
						return new NotificationsWizardStepViewModel
						{
							Content = new CompanyDuplicatesStepViewModel(notificationContainerModel)
						};
					}

				case "profile_duplicate":
					{
						var notificationContainerModel = (NotificationContainer<BL.Contracts.GuestProfileSaveRequest>)notificationContainer;
						// Only the guest step needs the caller's context, which must be a
						// ViewModelContext or the cast throws.
						var modelContext = (ViewModelContext) context;
						return new NotificationsWizardStepViewModel
									{
										Content =
											new GuestsDuplicatesStepViewModel(notificationContainerModel, modelContext)
									};
					}

				default:
					{
						return null;
					}
			}
		}

		#endregion
	}
}
