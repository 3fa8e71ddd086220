/*
 * Declares a task-based WCF service contract for guest and company profiles. It covers reading,
 * creating, filtering, saving and merging profiles, plus visits, commissions, quotas and company
 * channels. Each operation's Action and ReplyAction name IClientService and the operation without
 * the Async suffix. Callers therefore exchange the messages those operation names imply, but await
 * a Task instead of blocking. The interface also inherits IClientService, so one client type
 * exposes both sets of members.
 */
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Channels;
using Quirco.Common.Infrastructure.Confirmations;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Torvitro.HMS.BL.Contracts.Async
{
    /// <summary>
    /// Without ServiceContract, WCF would not treat this interface as a contract, and its
    /// OperationContract attributes would not define an endpoint.
    /// </summary>
    [ServiceContract]
    public interface IClientServiceAsync : IClientService
    {
        /// <summary>
        /// The Action string sets the incoming message's routing key and ReplyAction marks the
        /// response, so renaming the method leaves the wire contract unchanged.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/GetGuestProfile", ReplyAction = "http://jalbebex.com/IClientService/GetGuestProfileResponse")]
        Task<GuestProfile> GetGuestProfileAsync(GetGuestProfileRequest request);

        /// <summary>
        /// Takes no input, so the service alone decides the initial content of the returned
        /// GuestProfile.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/CreateGuestProfile", ReplyAction = "http://jalbebex.com/IClientService/CreateGuestProfileResponse")]
        Task<GuestProfile> CreateGuestProfileAsync();

        [OperationContract(Action = "http://jalbebex.com/IClientService/GetGuestProfilesDtosByFilter", ReplyAction = "http://jalbebex.com/IClientService/GetGuestProfilesDtosByFilterResponse")]
        Task<List<GuestProfileDto>> GetGuestProfilesDtosByFilterAsync(GuestProfileFilter guestProfileFilter);

        [OperationContract(Action = "http://jalbebex.com/IClientService/SaveGuestProfile", ReplyAction = "http://jalbebex.com/IClientService/SaveGuestProfileResponse")]
        Task<GuestProfile> SaveGuestProfileAsync(GuestProfileSaveRequest request);

        /// <summary>
        /// The main profile is passed as one id and the profiles to merge as an array, scoped by
        /// propertyId. The Task carries no result, so callers learn only of success or a fault.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/MergeGuestProfiles", ReplyAction = "http://jalbebex.com/IClientService/MergeGuestProfilesResponse")]
        Task MergeGuestProfilesAsync(long mainProfileId, long[] minorProfileIds, long propertyId);

        [OperationContract(Action = "http://jalbebex.com/IClientService/GetGuestVisits", ReplyAction = "http://jalbebex.com/IClientService/GetGuestVisitsResponse")]
        Task<List<GuestVisitDto>> GetGuestVisitsAsync(long guestProfileId);

        [OperationContract(Action = "http://jalbebex.com/IClientService/CreateCompanyProfile", ReplyAction = "http://jalbebex.com/IClientService/CreateCompanyProfileResponse")]
        Task<CompanyProfile> CreateCompanyProfileAsync();

        [OperationContract(Action = "http://jalbebex.com/IClientService/GetCompanyProfile", ReplyAction = "http://jalbebex.com/IClientService/GetCompanyProfileResponse")]
        Task<CompanyProfile> GetCompanyProfileAsync(GetCompanyProfileRequest request);

        [OperationContract(Action = "http://jalbebex.com/IClientService/GetCompanyProfiles", ReplyAction = "http://jalbebex.com/IClientService/GetCompanyProfilesResponse")]
        Task<List<CompanyProfile>> GetCompanyProfilesAsync(CompanyProfileFilter companyProfileFilter);

        /// <summary>
        /// The single id parameter is passed through unnamed beyond "id"; the result is a list of
        /// CompanyComission entries.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/GetAgentCompanyComissions", ReplyAction = "http://jalbebex.com/IClientService/GetAgentCompanyComissionsResponse")]
        Task<List<CompanyComission>> GetAgentCompanyComissionsAsync(long id);

        /// <summary>
        /// The filter type is qualified with the Clients namespace, which pins the QuotaFilter from
        /// that namespace.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/GetCompanyQuotas", ReplyAction = "http://jalbebex.com/IClientService/GetCompanyQuotasResponse")]
        Task<List<Quota>> GetCompanyQuotasAsync(Clients.QuotaFilter filter);

        [OperationContract(Action = "http://jalbebex.com/IClientService/GetCompanyClients", ReplyAction = "http://jalbebex.com/IClientService/GetCompanyClientsResponse")]
        Task<List<GuestVisitDto>> GetCompanyClientsAsync(long profileId);

        /// <summary>
        /// Sends both the full Entities.CompanyProfile and a separate save request in one message.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/SaveCompanyProfile", ReplyAction = "http://jalbebex.com/IClientService/SaveCompanyProfileResponse")]
        Task<CompanyProfile> SaveCompanyProfileAsync(Entities.CompanyProfile profile, CompanyProfileSaveRequest request);

        [OperationContract(Action = "http://jalbebex.com/IClientService/CompanyAddNewChannel", ReplyAction = "http://jalbebex.com/IClientService/CompanyAddNewChannelResponse")]
        Task<CompanyProfile> CompanyAddNewChannelAsync(CompanyProfile company);

        /// <summary>
        /// ServiceRequest pairs the company with the Channel to remove, since the operation takes a
        /// single argument.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/CompanyRemoveChannel", ReplyAction = "http://jalbebex.com/IClientService/CompanyRemoveChannelResponse")]
        Task<CompanyProfile> CompanyRemoveChannelAsync(ServiceRequest<CompanyProfile, Channel> request);

        /// <summary>
        /// Unlike the guest merge, this merge takes minor ids as IEnumerable, adds a
        /// NotificationContainer and returns a list of CompanyProfile.
        /// </summary>
        [OperationContract(Action = "http://jalbebex.com/IClientService/MergeCompanyProfiles", ReplyAction = "http://jalbebex.com/IClientService/MergeCompanyProfilesResponse")]
        Task<List<CompanyProfile>> MergeCompanyProfilesAsync(long mainProfileId, IEnumerable<long> minorProfileIds, long propertyId, NotificationContainer notificationContainer);
    }
}
