/*
 * Tests that result, request and payment-event contracts survive a DataContractSerializer round
 * trip with their values intact. A further test checks that the async notification contract's
 * Publish operation goes out under the same action as the synchronous one.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.OnlineAcquiring;
using Torvitro.HMS.Entities.Shared;
using Xunit;

namespace Torvitro.HMS.Tests.BLContracts
{
    public class ServiceBoundaryTests
    {
        /// <summary>
        /// Writes the value to memory and reads it back with a serializer built for T, the static
        /// type of the argument.
        /// </summary>
        private static T RoundTrip<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream is rewound; otherwise ReadObject would start reading at the end of
                // what was just written.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void Results_requests_and_payment_events_cross_the_service_boundary_whole()
        {
            Assert.Equal(new AvailabilityUpdateResult(1, 2, 3, 4), RoundTrip(new AvailabilityUpdateResult(1, 2, 3, 4)));
            Assert.Equal("A-17", RoundTrip(new PaymentEventArgs(new PaymentEventData { OrderNumber = "A-17" })).Data.OrderNumber);
            // The request is declared as the base AvailabilityRequest, so the round trip must
            // carry the derived ServiceAvailabilityRequest and its ServiceId through a serializer
            // for the base type.
            AvailabilityRequest request = new ServiceAvailabilityRequest(1, new DateRange(new DateTime(2024, 3, 1), new DateTime(2024, 3, 2)), 42);
            Assert.Equal(42, ((ServiceAvailabilityRequest)RoundTrip(request)).ServiceId);
        }

        [Fact]
        public void Async_publish_is_sent_as_the_servers_publish_operation()
        {
            // ContractDescription reflects the WCF contract; the task-returning PublishAsync is
            // described as the operation named Publish.
            var publish = ContractDescription.GetContract(typeof(INotificationServiceAsync)).Operations.Find("Publish");

            Assert.Equal("PublishAsync", publish.TaskMethod?.Name);
            // The async operation's action must equal the synchronous contract's, so the server
            // matches the async call to its own Publish.
            Assert.Equal(ContractDescription.GetContract(typeof(INotificationService)).Operations.Find("Publish").Messages[0].Action, publish.Messages[0].Action);
        }
    }
}
