using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading.Tasks;
using Quirco.Common.Infrastructure.ServiceClient;
using SharpWcf.Configuration;
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Unity;
using Xunit;

namespace Torvitro.HMS.Tests.BLClients
{
    public class ServiceClientDispatchTests
    {
        [Fact]
        public async Task AsyncContractCallReachesConfiguredAddressWithServersAction()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/hms/");
            listener.Start();
            try
            {
                var container = new UnityContainer();
                container.RegisterType<IUserCredentialsProvider, WindowsCredentialsProvider>();
                Bootstrapper.Initialize(container, new ClientsConfiguration
                {
                    Clients = { new ClientConfiguration { Address = $"http://127.0.0.1:{port}/hms/AuthenticationService", Types = new List<string> { "AuthenticationService" } } }
                });

                var contextTask = listener.GetContextAsync();
                var call = container.Resolve<IAuthenticationServiceAsync>().LoginAsync();
                var context = await contextTask.WaitAsync(TimeSpan.FromSeconds(5));
                var action = context.Request.Headers["SOAPAction"]?.Trim('"');

                // Answer with a SOAP fault so the call ends.
                var fault = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault>"
                    + "<faultcode>s:Server</faultcode><faultstring>test</faultstring></s:Fault></s:Body></s:Envelope>");
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(fault, 0, fault.Length);
                context.Response.Close();
                await Assert.ThrowsAnyAsync<FaultException>(() => call.WaitAsync(TimeSpan.FromSeconds(5)));

                // The server exposes the synchronous contract: the async call must carry its Login action.
                var serverAction = ContractDescription.GetContract(typeof(IAuthenticationService)).Operations.Find("Login").Messages[0].Action;
                Assert.Equal("/hms/AuthenticationService", context.Request.Url.AbsolutePath);
                Assert.Equal(serverAction, action);
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
