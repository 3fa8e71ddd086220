/*
 * WCF service contract for guest and company profiles: lookup by request, creation of new
 * instances, filtered queries, saving, merging, visit and client history, agent commissions,
 * quotas and channel membership. The contract holds no state; each operation stands alone. Save
 * and merge operations report problems as typed faults instead of in their return values.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// The known-type registrations below let WCF serialize the generic notification and
    /// confirmation containers for both profile types when they travel in place of a declared type.
    /// </summary>
    [ServiceContract(Namespace = "http://jalbebex.com")]
    [FaultContractBehavior]

    [ServiceKnownType(typeof(NotificationContainer<CompanyProfile>))]
    [ServiceKnownType(typeof(ConfirmedContainer<CompanyProfile>))]

    [ServiceKnownType(typeof(NotificationContainer<GuestProfile>))]
    [ServiceKnownType(typeof(ConfirmedContainer<GuestProfile>))]

    public interface IClientService
    {
        #region GuestProfile

        [OperationContract]
        [LogOperation]
        GuestProfile GetGuestProfile(GetGuestProfileRequest request);

        [OperationContract]
        [LogOperation]
        GuestProfile CreateGuestProfile();

        [OperationContract]
        [LogOperation]
        List<GuestProfileDto> GetGuestProfilesDtosByFilter(GuestProfileFilter guestProfileFilter);

        [OperationContract]
        [LogOperation]
        Task<List<GuestProfile>> GetGuestProfilesByFilterAsync(GuestProfileFilter guestProfileFilter);

        /// <summary>
        /// A client can tell validation errors, concurrency conflicts, the three notification
        /// container shapes and known faults apart by the detail type of the FaultException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<GuestProfile>))]
        [FaultContract(typeof(ConcurrencyViolation<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<GuestProfileSaveRequest>))]
        [FaultContract(typeof(NotificationContainer<GuestProfile>))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        GuestProfile SaveGuestProfile(GuestProfileSaveRequest request);

        /// <summary>
        /// Takes one main id, an array of minor ids and a property id. It returns nothing, so the
        /// outcome is signalled only by the absence or presence of a fault, including a plain
        /// string fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(string))]
        [FaultContract(typeof(ValidationFault<GuestProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [LogOperation]
        void MergeGuestProfiles(long mainProfileId, long[] minorProfileIds, long propertyId);

        [OperationContract]
        [LogOperation]
        List<GuestVisitDto> GetGuestVisits(long guestProfileId);

        #endregion

        #region CompanyProfile

        [OperationContract]
        [LogOperation]
        CompanyProfile CreateCompanyProfile();

        [OperationContract]
        [LogOperation]
        CompanyProfile GetCompanyProfile(GetCompanyProfileRequest request);

        [OperationContract]
        [LogOperation]
        List<CompanyProfile> GetCompanyProfiles(CompanyProfileFilter companyProfileFilter);

        [OperationContract]
        [LogOperation]
        List<CompanyComission> GetAgentCompanyComissions(long id);

        [OperationContract]
        [LogOperation]
        List<Quota> GetCompanyQuotas(QuotaFilter filter);

        [OperationContract]
        [LogOperation]
        List<GuestVisitDto> GetCompanyClients(long profileId);

        /// <summary>
        /// Unlike SaveGuestProfile, the profile travels separately from the save request. No
        /// profile-typed notification container fault is declared here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<CompanyProfile>))]
        [FaultContract(typeof(ConcurrencyViolation<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<CompanyProfileSaveRequest>))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        CompanyProfile SaveCompanyProfile(CompanyProfile profile, CompanyProfileSaveRequest request);

        [OperationContract]
        [FaultContract(typeof(ValidationFault<CompanyProfile>))]
        [LogOperation]
        CompanyProfile CompanyAddNewChannel(CompanyProfile company);

        /// <summary>
        /// The generic request carries the company together with the channel to remove, while
        /// CompanyAddNewChannel takes only the company.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<CompanyProfile>))]
        [LogOperation]
        CompanyProfile CompanyRemoveChannel(ServiceRequest<CompanyProfile, Entities.Channels.Channel> request);

        /// <summary>
        /// Unlike the guest merge, minor ids can be any IEnumerable, the caller passes in a
        /// NotificationContainer, and a list of company profiles is returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(string))]
        [FaultContract(typeof(ValidationFault<CompanyProfile>))]
        [FaultContract(typeof(NotificationContainer))]
        [LogOperation]
        List<CompanyProfile> MergeCompanyProfiles(long mainProfileId, IEnumerable<long> minorProfileIds, long propertyId, NotificationContainer notificationContainer);
        #endregion
    }
}
