/*
 * Declares the WCF service contract for listing, saving and describing sales channels, listing
 * channel implementations, triggering rate and availability updates for a channel or quota, and
 * checking for new reservations. No fault contracts are declared, so errors reach clients only as
 * untyped faults.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Channels;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts {
    [ServiceContract(Namespace = "http://hotel-services.example")]
    public interface IChannelService { 
        
        [OperationContract]
        [LogOperation]
        List<Channel> GetChannels();

        [OperationContract]
        [LogOperation]
        Channel CreateOrUpdateChannel(Channel channel);

        [OperationContract]
        [LogOperation]
        List<string> GetChannelImplementations();

        /// <summary>
        /// This and the other void operations are still request-reply, so the caller waits for them
        /// to finish.
        /// </summary>
        [OperationContract]
        [LogOperation]
        void UpdateRatesForChannel(long channelId);

        [OperationContract]
        [LogOperation]
        void UpdateAvailabilityForChannel(long channelId);

        [OperationContract]
        [LogOperation]
        void UpdateAvailabilityForQuota(UpdateChannelAvailabilityRequest request);

        [OperationContract]
        [LogOperation]
        void CheckForNewReservations();

        [OperationContract]
        [LogOperation]
        bool ActualizeChannelsForCompany(CompanyProfile company);

        [OperationContract]
        [LogOperation]
        string GetChannelDescription(long channelId);
    }
}
