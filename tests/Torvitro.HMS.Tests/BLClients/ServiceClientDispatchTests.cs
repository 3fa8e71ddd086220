/*
 * Tests the HTTP service clients that Bootstrapper builds from a ClientsConfiguration, against an
 * HttpListener on a free loopback port that plays the server. Each test starts one call and takes
 * its single request. It then answers with a SOAP 1.1 envelope built by hand, either a fault that
 * ends the call or a serialized result. Finally it checks what reached the server or what the
 * client read back. Resolve makes a new Unity container for each call, registering the credentials
 * provider it is given. WriteBody, which writes a message body as a server would, is also used by
 * NotificationServiceClientTests.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using Quirco.Common.EF;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.DictionaryRegistry;
using Quirco.Common.Infrastructure.ServiceClient;
using SharpWcf.Configuration;
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Unity;
using Xunit;

namespace Torvitro.HMS.Tests.BLClients
{
    public class ServiceClientDispatchTests
    {
        [Fact]
        public async Task AsyncContractCallReachesConfiguredAddressWithServersAction()
        {
            var listener = StartListener(AuthenticationSchemes.Anonymous, out var port);
            try
            {
                var call = Resolve<IAuthenticationServiceAsync>(new WindowsCredentialsProvider(), port, "AuthenticationService").LoginAsync();
                var context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(5));
                // In SOAP 1.1 over HTTP the action travels quoted in the SOAPAction header, so the
                // quotes are trimmed before comparing.
                var action = context.Request.Headers["SOAPAction"]?.Trim('"');

                // Answer with a SOAP fault so the call ends.
                Answer(context, 500, "<s:Fault><faultcode>s:Server</faultcode><faultstring>test</faultstring></s:Fault>");
                // An HTTP 500 status with a fault body surfaces on the client as a FaultException.
                await Assert.ThrowsAnyAsync<FaultException>(() => call.WaitAsync(TimeSpan.FromSeconds(5)));

                // The server exposes the synchronous contract: the async call must carry its Login action.
                var serverAction = ContractDescription.GetContract(typeof(IAuthenticationService)).Operations.Find("Login").Messages[0].Action;
                // The path comes from the configured address built in Resolve for
                // "AuthenticationService".
                Assert.Equal("/hms/AuthenticationService", context.Request.Url.AbsolutePath);
                Assert.Equal(serverAction, action);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public async Task LoginCarriesTheTypedUserNameToTheServer()
        {
            var listener = StartListener(AuthenticationSchemes.Basic, out var port);
            try
            {
                // 009's Bootstrapper registers WindowsCredentialsProvider, transient, for UserNamePassword:
                // the login view model hands the typed credentials to its own instance.
                IUserCredentialsProvider typed = new WindowsCredentialsProvider();
                (typed as StaticCredentialsProvider)?.SetCredentials("frontdesk", "secret");
                // This is a second, separate instance, as two transient resolutions would give;
                // the name and password below can only arrive if credentials set on typed reach
                // this instance too.
                var call = Resolve<IAuthenticationServiceAsync>(new WindowsCredentialsProvider(), port, "AuthenticationService").LoginAsync();
                var context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(5));
                Answer(context, 500, "<s:Fault><faultcode>s:Server</faultcode><faultstring>test</faultstring></s:Fault>");
                await Assert.ThrowsAnyAsync<FaultException>(() => call.WaitAsync(TimeSpan.FromSeconds(5)));

                // With Basic authentication the listener answers unauthenticated requests with a
                // 401 challenge on its own, so the context that arrives already carries the
                // client's Basic credentials.
                var identity = Assert.IsType<HttpListenerBasicIdentity>(context.User.Identity);
                Assert.Equal("frontdesk", identity.Name);
                Assert.Equal("secret", identity.Password);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public async Task DictionariesAnswerIsReadBackIntoTheEntities()
        {
            var listener = StartListener(AuthenticationSchemes.Anonymous, out var port);
            try
            {
                // Messages[1] of this operation is the reply, written below as the server would
                // write it.
                var call = Resolve<IDictionaryRegistryServiceAsync>(new WindowsCredentialsProvider(), port, "DictionaryRegistryService").GetDictionariesAsync(null);
                var context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(5));

                // The server writes each entry as its own entity type.
                var definition = new DictionaryDefinition<IEntity<long>> { DictionaryType = typeof(Currency).FullName, Values = new List<IEntity<long>> { new Currency { Id = 7, IsoCode = "EUR" } } };
                var operation = ContractDescription.GetContract(typeof(IDictionaryRegistryServiceAsync)).Operations.Find("GetDictionaries");
                // Currency is passed as the known type, so the entry is written under its own type
                // rather than as IEntity<long>.
                Answer(context, 200, WriteBody(operation.Messages[1], new[] { definition }, typeof(Currency)));

                var answer = await call.WaitAsync(TimeSpan.FromSeconds(5));
                // The answer must hold exactly one definition with exactly one value, and that
                // value must come back as a Currency instance.
                var currency = Assert.IsType<Currency>(Assert.Single(Assert.Single(answer).Values));
                Assert.Equal(7, currency.Id);
                Assert.Equal("EUR", currency.IsoCode);
            }
            finally
            {
                listener.Close();
            }
        }

        [Fact]
        public async Task CompanyProfileSaveWithItsConfirmationsLeavesCarryingTheProfile()
        {
            var listener = StartListener(AuthenticationSchemes.Anonymous, out var port);
            try
            {
                // A card's save hands its request the plain confirmations container.
                var request = new CompanyProfileSaveRequest(false, new NotificationContainer());
                // The call is started but not awaited here; the listener takes its request on the
                // next line.
                var call = Resolve<IClientServiceAsync>(new WindowsCredentialsProvider(), port, "ClientService")
                    .SaveCompanyProfileAsync(new CompanyProfile { Name = "Northwind Travel" }, request);
                var context = await listener.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(5));
                // The request body is read before answering, because it is the only record of what
                // the client sent.
                var body = new System.IO.StreamReader(context.Request.InputStream).ReadToEnd();
                Answer(context, 500, "<s:Fault><faultcode>s:Server</faultcode><faultstring>test</faultstring></s:Fault>");
                await Assert.ThrowsAnyAsync<FaultException>(() => call.WaitAsync(TimeSpan.FromSeconds(5)));

                Assert.Contains("Northwind Travel", body);
            }
            finally
            {
                listener.Close();
            }
        }

        /// <summary>
        /// The body a server writes for the message: its wrapper holding the one part, serialized
        /// with the given known type.
        /// </summary>
        internal static string WriteBody(MessageDescription message, object value, Type knownType)
        {
            // A reply message has a return value; a request or callback message such as OnEvent
            // has its single parameter as the first part.
            var part = message.Body.ReturnValue ?? message.Body.Parts[0];
            var body = new StringBuilder();
            using (var writer = XmlWriter.Create(body, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement(message.Body.WrapperName, message.Body.WrapperNamespace);
                // The part's name and namespace become the root element the receiving side looks
                // for inside the wrapper, and knownType lets a derived runtime type be written
                // with its type attribute.
                new DataContractSerializer(part.Type, part.Name, part.Namespace, new[] { knownType }).WriteObject(writer, value);
                writer.WriteEndElement();
            }
            return body.ToString();
        }

        private static HttpListener StartListener(AuthenticationSchemes authentication, out int port)
        {
            // HttpListener cannot bind port 0, so a TcpListener finds a free port and releases it
            // before the HTTP prefix takes it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener { AuthenticationSchemes = authentication };
            // One /hms/ prefix covers each service address that Resolve builds.
            listener.Prefixes.Add($"http://127.0.0.1:{port}/hms/");
            listener.Start();
            return listener;
        }

        private static T Resolve<T>(IUserCredentialsProvider credentials, int port, string service)
        {
            var container = new UnityContainer();
            // The provider is registered before Initialize, so the container already holds it when
            // the clients are set up and resolved.
            container.RegisterInstance(credentials);
            Bootstrapper.Initialize(container, new ClientsConfiguration
            {
                Clients = { new ClientConfiguration { Address = $"http://127.0.0.1:{port}/hms/{service}", Types = new List<string> { service } } }
            });
            return container.Resolve<T>();
        }

        private static void Answer(HttpListenerContext context, int statusCode, string body)
        {
            // The envelope uses the SOAP 1.1 namespace and a text/xml content type, the SOAP 1.1
            // over HTTP form the HTTP client reads.
            var envelope = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" + body + "</s:Body></s:Envelope>");
            context.Response.StatusCode = statusCode;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(envelope, 0, envelope.Length);
            // Closing the response sends it and ends the request, which lets the client's call
            // complete.
            context.Response.Close();
        }
    }
}
