/*
 * WCF contract with an explicit namespace that lists external services and posts them through a
 * folio service request.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.ExternalServices.Shared.Models;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts.Services
{
    [ServiceContract(Namespace = "http://jalbebex.com")]
    public interface IExternalServicesService
    {
        [OperationContract]
        [LogOperation]
        Task<ExternalServiceModel[]> GetExternalServicesAsync(GetExternalServicesRequest request);

        /// <summary>
        /// The known types let a booking, group booking, guest or company profile, or folio wrapper
        /// travel where the request declares a more general type.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [ServiceKnownType(typeof(BookingModel))]
        [ServiceKnownType(typeof(GroupBookingModel))]
        [ServiceKnownType(typeof(GuestProfile))]
        [ServiceKnownType(typeof(CompanyProfile))]
        [ServiceKnownType(typeof(FolioWrapper))]
        Task<FolioOperationResponse> PostExternalServicesAsync(FolioServiceRequestWithContainer<AddExternalServicesRequest> request);
    }
}
