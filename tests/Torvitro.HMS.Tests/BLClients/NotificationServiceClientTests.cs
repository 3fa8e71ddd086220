/*
 * Tests the net.tcp duplex notification client against a server played by hand on a loopback
 * TcpListener. The test reads the client's framing preamble and first message, then sends an
 * OnEvent callback message and waits for the callback to publish the matching event on the Prism
 * event aggregator. It then drops the server and checks that calls fail. Finally it listens again
 * on the same port and checks that the client's next channel sends Subscribe, with the names
 * subscribed before, ahead of the ping. ReadFirstMessage, ReadSize and WriteSize cover just enough
 * of the framing, and the callback body comes from ServiceClientDispatchTests.WriteBody.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using System.Xml;
using Prism.Events;
using Quirco.Common.Events;
using Quirco.Common.Infrastructure.ServiceClient;
using SharpWcf;
using SharpWcf.Configuration;
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Events;
using Xunit;

namespace Torvitro.HMS.Tests.BLClients
{
    /// <summary>
    /// The listener speaks the net.tcp framing of a duplex session (no security) on 127.0.0.1 and
    /// reads and writes its messages with the binary session encoding, as a server does.
    /// </summary>
    public class NotificationServiceClientTests
    {
        /// <summary>
        /// The async contract gives the action strings and message descriptions the fake server
        /// reads and writes, so they match what the client sends.
        /// </summary>
        private static readonly ContractDescription Contract = ContractDescription.GetContract(typeof(INotificationServiceAsync));
        /// <summary>
        /// A pool size of 0 keeps no buffers, and int.MaxValue as the largest buffer lets the
        /// encoders handle a message of any size.
        /// </summary>
        private static readonly BufferManager Buffers = BufferManager.CreateBufferManager(0, int.MaxValue);

        /// <summary>
        /// Each case pairs the notice the server sends with what the matching subscription should
        /// pass on: the changed entity type names for a dictionary change, and the single room's Id
        /// (12L) for a room status change.
        /// </summary>
        public static TheoryData<IEvent, object> Notices => new TheoryData<IEvent, object>
        {
            { new DictionaryEntityChangedEvent { EntityTypeName = "Currency" }, new[] { "Currency" } },
            { new RoomStatusChangedEvent { Rooms = new List<Room> { new Room { Id = 12 } } }, 12L }
        };

        [Theory]
        [MemberData(nameof(Notices))]
        public async Task ServerEventIsReadAndANewSessionSubscribesAgain(IEvent notice, object read)
        {
            // Port 0 lets the system pick a free port; it is read back to build the client address
            // and is reused when the server comes back.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                var events = new EventAggregator();
                // What the dictionary registry listens to.
                var received = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Both subscriptions complete the same source, so whichever event the notice maps
                // to ends the wait; true keeps the lambdas strongly referenced, since Prism
                // otherwise holds subscribers weakly and they could be collected mid-test.
                events.GetEvent<DictionariesChangedOnServer>().Subscribe(names => received.TrySetResult(names), true);
                events.GetEvent<ServerEvent<RoomStatusChangedEvent>>().Subscribe(e => received.TrySetResult(e.Rooms.Single().Id), true);
                var client = new NotificationServiceClient(
                    new ClientFactory(new ClientsConfiguration { Clients = { new ClientConfiguration { Address = $"net.tcp://127.0.0.1:{port}/hms/NotificationService", Types = new List<string> { "NotificationService" }, Security = SecurityMode.None } } }),
                    new NotificationServiceClientCallback(events),
                    new WindowsCredentialsProvider());
                // The notice's full type name is what gets subscribed, and the resubscription
                // check at the end looks for the same string.
                var subscribed = notice.GetType().FullName;

                // Subscribe runs on a pool thread because this thread must play the server
                // meanwhile; its task is expected to end in a CommunicationException once the
                // session is lost.
                var subscribe = Task.Run(() => client.Subscribe(new[] { subscribed }));
                using (var session = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(5)))
                {
                    var stream = session.GetStream();
                    // After the preamble, the first envelope must carry the Subscribe action.
                    Assert.Equal(Contract.Operations.Find("Subscribe").Messages[0].Action, ReadFirstMessage(stream).Headers.Action);

                    // The server delivers a change notice through the callback contract.
                    var onEvent = Contract.Operations.Find("OnEvent").Messages[0];
                    // The notice's own type is passed as the known type, so its runtime type is
                    // written into the body and the client can read it back.
                    var body = ServiceClientDispatchTests.WriteBody(onEvent, notice, notice.GetType());
                    // SOAP 1.2 with WS-Addressing 1.0 is the message version of the net.tcp
                    // binding.
                    var message = Message.CreateMessage(MessageVersion.Soap12WSAddressing10, onEvent.Action, XmlReader.Create(new StringReader(body)));
                    // The binary session encoder is the one a net.tcp session uses, so the
                    // client's session reader can decode the bytes.
                    var bytes = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder().WriteMessage(message, int.MaxValue, Buffers);
                    stream.WriteByte(0x06); // sized envelope
                    // The size follows the 0x06 record in the same 7-bit form that ReadSize
                    // parses, then the encoded bytes follow.
                    WriteSize(stream, bytes.Count);
                    stream.Write(bytes.Array, bytes.Offset, bytes.Count);
                    // Assert.Equivalent compares by content, so the published names only need the
                    // same items as the expected array.
                    Assert.Equivalent(read, await received.Task.WaitAsync(TimeSpan.FromSeconds(5)));
                }
                // The server has gone: the session is lost and the next ping fails. Nothing listens
                // meanwhile, so a channel that has already closed the lost session fails to reconnect.
                await Assert.ThrowsAnyAsync<CommunicationException>(() => subscribe.WaitAsync(TimeSpan.FromSeconds(5)));
                // With nothing accepting connections, the client's attempt to reconnect for the
                // ping fails at once.
                listener.Stop();
                Assert.ThrowsAny<CommunicationException>(() => client.Ping());

                // The ping on a new channel must not be its first call: Ping may not start a session.
                listener = new TcpListener(IPAddress.Loopback, port);
                // The same port is reused because the client's configured address is fixed.
                listener.Start();
                var ping = Task.Run(() => client.Ping());
                using (var session = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(5)))
                {
                    // The first message on the new channel must be Subscribe with the name from
                    // before, which shows the client subscribes again before sending the ping.
                    var first = ReadFirstMessage(session.GetStream());
                    Assert.Equal(Contract.Operations.Find("Subscribe").Messages[0].Action, first.Headers.Action);
                    Assert.Contains(subscribed, first.GetReaderAtBodyContents().ReadOuterXml());
                }
                // The session ends without an answer, so the ping itself fails.
                await Assert.ThrowsAnyAsync<CommunicationException>(() => ping.WaitAsync(TimeSpan.FromSeconds(5)));
            }
            finally
            {
                // This stops whichever listener is current, the first one or the one started
                // again.
                listener.Stop();
            }
        }

        /// <summary>
        /// Reads the client's preamble up to its end, acknowledges it and reads the first sized
        /// envelope.
        /// </summary>
        private static Message ReadFirstMessage(Stream stream)
        {
            int record;
            // The preamble records are read until 0x0C, the preamble end; ReadByte returns -1 at
            // end of stream, which is turned into an exception.
            while ((record = stream.ReadByte()) != 0x0C)
            {
                if (record < 0)
                    throw new EndOfStreamException();
                // A version record (0x00) carries two bytes, major and minor; a mode record (0x01)
                // or known encoding record (0x03) carries one. Any other record, such as the via
                // record carrying the address, is taken as a size followed by that many bytes.
                var length = record == 0x00 ? 2 : record == 0x01 || record == 0x03 ? 1 : ReadSize(stream);
                stream.ReadExactly(new byte[length]);
            }
            // 0x0B acknowledges the preamble; the client sends no envelope until it gets this
            // byte.
            stream.WriteByte(0x0B);
            // The next record must be 0x06, a sized envelope: its size, then the message bytes.
            Assert.Equal(0x06, stream.ReadByte());
            var bytes = new byte[ReadSize(stream)];
            stream.ReadExactly(bytes);
            return new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder().ReadMessage(new ArraySegment<byte>(bytes), Buffers);
        }

        private static int ReadSize(Stream stream)
        {
            // The size is read 7 bits per byte, lowest group first, with the high bit meaning more
            // bytes follow. For example, 0xAC 0x02 gives 0x2C (44) plus 2 << 7 (256), which is
            // 300.
            int size = 0, shift = 0, b;
            do
            {
                b = stream.ReadByte();
                size |= (b & 0x7F) << shift;
                shift += 7;
            }
            while ((b & 0x80) != 0);
            return size;
        }

        private static void WriteSize(Stream stream, int size)
        {
            // This is the inverse of ReadSize: 300 is written as (byte)(300 | 0x80), which is
            // 0xAC, then 300 >> 7 is 2, written as 0x02.
            for (; size >= 0x80; size >>= 7)
                stream.WriteByte((byte)(size | 0x80));
            stream.WriteByte((byte)size);
        }
    }
}
