/*
 * Fills a Unity container with the client side of the server's services. Initialize registers the
 * clients configuration, either the given instance or a singleton factory that reads the Clients
 * section on first use, and one ClientFactory. It then finds every interface in the contracts
 * assembly marked as a service contract, except INotificationService and contracts deriving from
 * it, and registers for each a singleton factory that builds a ServiceClient proxy through the
 * generic CreateClient. The notification interfaces are mapped to NotificationServiceClient, which
 * is registered with a container-controlled lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Microsoft.Extensions.Configuration;
using Quirco.Common.Infrastructure.ServiceClient;
using Quirco.Common.Reporting;
using SharpWcf;
using SharpWcf.Configuration;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Async;
using Unity;
using Unity.Lifetime;
using ConfigurationManager = Quirco.Common.Infrastructure.Configuration.ConfigurationManager;

namespace Torvitro.HMS.BL.Clients
{
    /// <summary>
    /// Registers the clients of the server's services: every service contract resolves to a client
    /// that calls the server, the notification service to the duplex NotificationServiceClient.
    /// </summary>
    public static class Bootstrapper
    {
        /// <summary>
        /// Looked up by name so CreateClient can be closed over each contract type at run time; the
        /// flags match its private static declaration.
        /// </summary>
        private static readonly MethodInfo CreateClientMethod = typeof(Bootstrapper).GetMethod(nameof(CreateClient), BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// With no clients configuration given, the "Clients" section of the program's
        /// configuration is read when a client is first made.
        /// </summary>
        public static void Initialize(IUnityContainer container, ClientsConfiguration clientsConfiguration)
        {
            if (clientsConfiguration != null)
                container.RegisterInstance(clientsConfiguration);
            else
                container.RegisterFactory<ClientsConfiguration>(c => new ClientsConfiguration
                {
                    Clients = ConfigurationManager.Configuration.GetSection("Clients").Get<List<ClientConfiguration>>() ?? new List<ClientConfiguration>()
                }, new ContainerControlledLifetimeManager());
            container.RegisterType<ClientFactory>(new ContainerControlledLifetimeManager());

            var contracts = typeof(IBookingService).Assembly.GetTypes()
                .Where(t => t.IsInterface && t.IsDefined(typeof(ServiceContractAttribute), false) && !typeof(INotificationService).IsAssignableFrom(t));
            foreach (var contract in contracts)
            {
                // Closing CreateClient over the contract and turning it into a delegate gives one
                // factory per contract that the container calls like any other.
                var createClient = (Func<IUnityContainer, object>)CreateClientMethod.MakeGenericMethod(contract).CreateDelegate(typeof(Func<IUnityContainer, object>));
                container.RegisterFactory(contract, createClient, new ContainerControlledLifetimeManager());
            }
            // Registered without a lifetime manager, so the factory runs at every resolve and
            // returns whatever IReportingServiceAsync resolves to.
            container.RegisterFactory<IReportDefinitionProvider>(c => c.Resolve<IReportingServiceAsync>());

            container.RegisterType<NotificationServiceClient>(new ContainerControlledLifetimeManager());
            container.RegisterType<INotificationServiceAsync, NotificationServiceClient>();
            container.RegisterType<INotificationService, NotificationServiceClient>();
        }

        private static object CreateClient<T>(IUnityContainer container) where T : class
        {
            // IUserCredentialsProvider is not registered here, so it must be in the container
            // before the first contract is resolved.
            return ServiceClient<T>.Create(container.Resolve<ClientFactory>(), container.Resolve<IUserCredentialsProvider>());
        }
    }
}
