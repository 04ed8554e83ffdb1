/*
 * Implements a Windows agent plugin that reports its metadata and answers two queries: the proxy
 * settings and the tenant id, both read from a central data store plugin. OnStartPlugin must run
 * before either query, because it fills the plugin resolver through the shared dependency
 * resolver. The data store is looked up again on every access. Each query waits synchronously for
 * the store, logs any exception and swallows it, then returns the result, or a default, wrapped in
 * a task.
 */
using System;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Common.Annotations;
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.AgentContracts;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Logger;
using Torritix.SupportAssist.Client.Plugin.ProxyApi.Contracts;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Microsoft.Extensions.DependencyInjection;

namespace Torritix.SupportAssist.Client.Plugin.ProxyApi
{
    // ClientProxyApiManager plugin manager class.
    [PluginRequires(Id = "{7c9e6679-7425-40de-944b-e07fc1f90ae7}", Version = "1.0")]
    [SupportedOSPlatform("windows")]
    [Plugin(PluginId, PluginName, Version = PluginVersion)]
    [Descriptor(Description = PluginDesc)]
    [Publisher(Name = PublisherCompany, Website = PublisherWebsite, Support = PublisherSupport)]
    [PublishedInterface(typeof(IClientProxyApi))]
    public class ClientProxyApiManager : IClientProxyApi, IFrameworkPlugin, IAgentPlugin
    {
        // Plugin name.
        private const string PluginName = "ClientProxyApi Plugin";

        // Plugin version.
        private const string PluginVersion = "1.0";

        // Plugin ID.
        private const string PluginId = "{e94e0a47-afd9-411a-b95b-7e3c7e42dabb}";

        // Plugin description.
        private const string PluginDesc = "Client API Plugin for SupportAssist";

        // Publisher name.
        private const string PublisherCompany = "Torritix Inc.";

        // Contact website.
        private const string PublisherWebsite = "https://torritix.example";

        // Publisher support.
        private const string PublisherSupport = "SupportAssist Client";

        // Contains the agent context.
        private readonly IAgent _agent;

        /// <summary>
        /// Null until OnStartPlugin runs. A query made before then throws inside its try block and
        /// returns its default value.
        /// </summary>
        private IPluginResolver _pluginResolver;

        // Holds the instance of ICentralDataStore dependency plugin.
        private ICentralDataStore CentralDataStore =>
               _pluginResolver.GetInternalPlugin(_agent, typeof(ICentralDataStore)) as ICentralDataStore;
        /// <summary>
        /// Holds the instance of ILogger
        /// </summary>
        private readonly ILogger _logger = LogManager.GetLogger(typeof(ClientProxyApiManager), null);

        // ClientProxyApiManager constructor.
        public ClientProxyApiManager(IAgent agent)
        {
            this._agent = agent;
        }

        /// <summary>
        /// Returns the plugin information.
        /// </summary>
        public AgentPluginInfo GetAgentPluginInfo()
        {
            // PluginApiVersion reuses the plugin version string, and PluginGuid is parsed from the
            // braced PluginId text.
            return new AgentPluginInfo
            {
                PluginName = PluginName,
                PluginGuid = new Guid(PluginId),
                PluginVersion = PluginVersion,
                PluginDescription = PluginDesc,
                PluginApiVersion = PluginVersion,
                PluginEnabled = true
            };
        }

        /// <summary>
        /// Start method of the plugin.
        /// </summary>
        public void OnStartPlugin()
        {
            _logger.Info($"{PluginName} started");

            // Goes through the shared provider. If another caller already built it, that caller's
            // agent is the one registered, not this plugin's.
            _pluginResolver = ClientProxyApiDependencyResolver.Instance.Register(this._agent).GetService<IPluginResolver>();
        }

        /// <summary>
        /// Stop method of the plugin.
        /// </summary>
        public void OnStopPlugin()
        {
            _logger.Info($"{PluginName} stopped");
        }

        /// <summary>
        /// Fetches ProxyConfiguration from proxy configured in centralized data store.
        /// </summary>
        public Task<Proxy> GetProxyAsync()
        {
            Proxy proxy = null;
            try
            {
                _logger.Info($">> {nameof(GetProxyAsync)}");

                // Blocks the calling thread until the store finishes. Exceptions from the store,
                // or from a missing store, go to the catch below.
                proxy = CentralDataStore.GetProxyAsync().ConfigureAwait(false).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and proxy stays null, so callers receive a
                // null Proxy on failure.
                _logger.Error("Error while fetching proxy configured in SupportAssist " + e.Message);
            }
            // The value is already computed here, and Task.Run only wraps it in a task that runs
            // on the thread pool.
            return Task.Run(() => proxy);

        }

        /// <summary>
        /// Fetches Registration details from centralized data store.
        /// </summary>
        public Task<string> GetTenantIdAsync()
        {
            // The empty string is returned when the store throws or has no registration details.
            string tenantId = string.Empty;
            try
            {
                _logger.Info($">> {nameof(GetTenantIdAsync)}");
                RegisterResponse registerResponse = CentralDataStore.GetRegistrationDetailsAsync().ConfigureAwait(false).GetAwaiter().GetResult();
                if (registerResponse != null)
                {
                    // The registration id from the store is what this method returns as the tenant
                    // id.
                    tenantId = registerResponse.RegistrationId;
                }

            }
            catch (Exception e)
            {
                _logger.Error("Error while fetching TenantId in SupportAssist " + e.Message);
            }
            // Wraps the computed value the same way GetProxyAsync does.
            return Task.Run(() => tenantId);
        }
    }
}
