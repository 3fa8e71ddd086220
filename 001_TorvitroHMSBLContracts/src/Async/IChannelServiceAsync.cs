/*
 * Adds Task-returning channel calls addressed under the IChannelService action names: listing and
 * saving channels, listing implementation names, and rate and availability updates by channel id
 * or by an UpdateChannelAvailabilityRequest. It also covers checking for new reservations,
 * actualizing channels for a CompanyProfile and reading a channel description. Several calls
 * return a plain Task, so awaiting them yields no data and only completes or rethrows a fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface IChannelServiceAsync:IChannelService
    {
        // Channels CRUD operations
        [OperationContract(Action = "http://hotel-services.example/IChannelService/GetChannels", ReplyAction = "http://hotel-services.example/IChannelService/GetChannelsResponse")]
        Task<List<Channel>> GetChannelsAsync();

        /// <summary>
        /// The argument is serialized by value, so any values the service sets on the channel reach
        /// the caller only through the returned Channel.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IChannelService/CreateOrUpdateChannel", ReplyAction = "http://hotel-services.example/IChannelService/CreateOrUpdateChannelResponse")]
        Task<Channel> CreateOrUpdateChannelAsync(Channel channel);

        /// <summary>
        /// Returns the implementation names as plain strings, one per list entry.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IChannelService/GetChannelImplementations", ReplyAction = "http://hotel-services.example/IChannelService/GetChannelImplementationsResponse")]
        Task<List<string>> GetChannelImplementationsAsync();

        // Availability and Rates methods


        [OperationContract(Action = "http://hotel-services.example/IChannelService/UpdateRatesForChannel", ReplyAction = "http://hotel-services.example/IChannelService/UpdateRatesForChannelResponse")]
        Task UpdateRatesForChannelAsync(long channelId);

        /// <summary>
        /// Takes the same single long channel id as the rates call above; the two are told apart
        /// only by their action URIs.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IChannelService/UpdateAvailabilityForChannel", ReplyAction = "http://hotel-services.example/IChannelService/UpdateAvailabilityForChannelResponse")] 
        Task UpdateAvailabilityForChannelAsync(long channelId);

        /// <summary>
        /// Unlike the two per-channel calls above, takes a request object rather than a bare id.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IChannelService/UpdateAvailabilityForQuota", ReplyAction = "http://hotel-services.example/IChannelService/UpdateAvailabilityForQuotaResponse")]
        Task UpdateAvailabilityForQuotaAsync(UpdateChannelAvailabilityRequest request);

        // Booking Related Methods
        [OperationContract(Action = "http://hotel-services.example/IChannelService/CheckForNewReservations", ReplyAction = "http://hotel-services.example/IChannelService/CheckForNewReservationsResponse")]
        Task CheckForNewReservationsAsync();
        
        /// <summary>
        /// The whole CompanyProfile is serialized into the request, and the bool in the reply is
        /// whatever the service returns for it.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IChannelService/ActualizeChannelsForCompany", ReplyAction = "http://hotel-services.example/IChannelService/ActualizeChannelsForCompanyResponse")]
        Task<bool> ActualizeChannelsForCompanyAsync(CompanyProfile company);

        /// <summary>
        /// Looks up by channel id and returns the description as one string.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IChannelService/GetChannelDescription", ReplyAction = "http://hotel-services.example/IChannelService/GetChannelDescriptionResponse")]
        Task<string> GetChannelDescriptionAsync(long channelId);
    }
}
