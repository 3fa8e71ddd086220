using System.Linq;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Row wrapper for one room. It adds the administration service to the shared RoomViewModel,
    /// through which the room card saves.
    /// </summary>
    public class RoomAdminViewModel : RoomViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public RoomAdminViewModel(Room model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            this.WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            this.UpdateModel(model);
        }

        /// <summary>
        /// As the other dictionary cards: the room alone is sent, and the first room returned
        /// becomes the result.
        /// </summary>
        protected override Operation<Room> GetSaveOperation(NotificationContainer notifications)
        {
            return new Operation<Room>(
                "Saving".Loc(),
                new Task<Room>(() => AdministrationService.SaveRooms(new[] { Model }).FirstOrDefault()));
        }
    }
}
