/*
 * Exercises ClientProxyApiManager against a stub agent and a central data store whose Proxy and
 * Registration each test sets. The constructor sends standard error into a per-test StringWriter,
 * so log entries can be checked with Assert.Contains. Started builds a manager over the given
 * plug-ins and calls OnStartPlugin before returning it. The tests cover the plug-in info,
 * behaviour before and after start, the empty tenant id fallback, and the dependency resolver's
 * shared provider.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Torritix.Client.Framework.Common;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Plugin.ProxyApi;
using Torritix.SupportAssist.Client.Plugin.ProxyApi.Contracts;
using Torritix.SupportAssist.Client.ServiceRegistry;
using Xunit;

// The log goes to standard error, which each test captures.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Torritix.SupportAssist.Client.Plugin.ProxyApi.Tests
{
    public class ClientProxyApiManagerTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets an empty log and a
        /// store with null Proxy and Registration.
        /// </summary>
        private readonly StringWriter _log = new StringWriter();
        private readonly CentralDataStorePlugin _store = new CentralDataStorePlugin();

        public ClientProxyApiManagerTests()
        {
            // Console.SetError is process-wide, so the writer of the most recently constructed
            // test receives every log entry.
            Console.SetError(_log);
        }

        private static ClientProxyApiManager Started(params object[] plugins)
        {
            var plugin = new ClientProxyApiManager(new Agent(plugins));
            plugin.OnStartPlugin();
            return plugin;
        }

        [Fact]
        public void DescribesItself()
        {
            var info = new ClientProxyApiManager(new Agent()).GetAgentPluginInfo();
            Assert.Equal("ClientProxyApi Plugin", info.PluginName);
            Assert.Equal(new Guid("e94e0a47-afd9-411a-b95b-7e3c7e42dabb"), info.PluginGuid);
            Assert.Equal("1.0", info.PluginVersion);
            Assert.Equal("Client API Plugin for SupportAssist", info.PluginDescription);
            Assert.True(info.PluginEnabled);
        }

        [Fact]
        public async Task StartResolvesTheStoreAndStartAndStopAreLogged()
        {
            _store.Proxy = new Proxy { Address = "http://proxy.test:3128" };
            var plugin = new ClientProxyApiManager(new Agent(_store));
            // The agent already holds the store, but before OnStartPlugin the manager gives null
            // and logs an error rather than throwing.
            Assert.Null(await plugin.GetProxyAsync());
            Assert.Contains("ERROR ClientProxyApiManager: Error while fetching proxy", _log.ToString());

            plugin.OnStartPlugin();
            Assert.Contains("INFO ClientProxyApiManager: ClientProxyApi Plugin started", _log.ToString());
            // Assert.Same checks that the manager hands back the store's own Proxy instance.
            Assert.Same(_store.Proxy, await plugin.GetProxyAsync());

            plugin.OnStopPlugin();
            Assert.Contains("INFO ClientProxyApiManager: ClientProxyApi Plugin stopped", _log.ToString());
        }

        [Fact]
        public async Task TenantIdIsTheRegistrationIdElseEmpty()
        {
            var plugin = Started(_store);
            // A store whose Registration is null yields an empty string, not null.
            Assert.Equal("", await plugin.GetTenantIdAsync());

            _store.Registration = new RegisterResponse { RegistrationId = "tenant-7" };
            Assert.Equal("tenant-7", await plugin.GetTenantIdAsync());

            // With no plug-ins the agent has no store, so the call gives an empty string and logs
            // the TenantId error.
            Assert.Equal("", await Started().GetTenantIdAsync());
            Assert.Contains("ERROR ClientProxyApiManager: Error while fetching TenantId", _log.ToString());
        }

        [Fact]
        public void RegisterBuildsOneProviderServingThePlugin()
        {
            var provider = ClientProxyApiDependencyResolver.Instance.Register(new Agent());
            // Instance is static, so a second call, even with a different agent, returns the
            // provider built first, which may come from an earlier test.
            Assert.Same(provider, ClientProxyApiDependencyResolver.Instance.Register(new Agent()));
            Assert.IsType<ClientProxyApiManager>(provider.GetService(typeof(IClientProxyApi)));
        }
    }
}
