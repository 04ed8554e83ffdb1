/*
 * Keeps one process-wide resolver that builds the plugin's dependency-injection container and
 * hands out its service provider. The instance is created lazily under a lock on first access. The
 * first Register call fills a ServiceCollection with the agent and three singleton services, then
 * builds the provider. Later calls return that same provider.
 */
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Utilities;
using Torritix.SupportAssist.Client.Plugin.ProxyApi.Contracts;
using Microsoft.Extensions.DependencyInjection;
using System;
using Torritix.SupportAssist.Client.Utilities.Contracts;
using Torritix.SupportAssist.Client.ServiceRegistry;
using System.Runtime.Versioning;
namespace Torritix.SupportAssist.Client.Plugin.ProxyApi
{
    // Dependency resolver of the plugin.
    [SupportedOSPlatform("windows")]
    public class ClientProxyApiDependencyResolver
    {

        /// <summary>
        /// Private, so the only instance comes from the Instance property.
        /// </summary>
        private ClientProxyApiDependencyResolver() { }

        // Service provider.
        public IServiceProvider ServiceProvider { get; private set; }

        // Object for lock.
        private static readonly object locker = new object();

        // Instance of ClientProxyApiDependencyResolver.
        private static ClientProxyApiDependencyResolver instance = null;

        // Holds the ClientProxyApiDependencyResolver instance.
        public static ClientProxyApiDependencyResolver Instance
        {
            get
            {
                // The lock makes the null check and the creation one step, so threads that read
                // Instance at the same time on first use still share one object.
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new ClientProxyApiDependencyResolver();
                    }

                    return instance;
                }
            }
        }

        // Registers plugin services.
        public IServiceProvider Register(IAgent agent)
        {
            // Once built, the provider is returned as is, so the agent passed to any later call is
            // not used.
            if (ServiceProvider != null)
            {
                return ServiceProvider;
            }

            var services = new ServiceCollection();
            services.AddSingleton<IAgent>(agent);
            services.AddSingleton<IPluginResolver, PluginResolver>();
            services.AddSingleton<IDllImports, DllImports>();
            // A ClientProxyApiManager resolved from here is a new object built by the container
            // with the registered agent. It is not the plugin instance that called Register.
            services.AddSingleton<IClientProxyApi, ClientProxyApiManager>();

            // The provider is built once here, and after that the registrations are fixed.
            ServiceProvider = services.BuildServiceProvider();
            return ServiceProvider;
        }

    }
}
