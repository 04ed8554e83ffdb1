using System.Threading.Tasks;
using Torritix.SupportAssist.Client.DomainModel;

namespace Torritix.SupportAssist.Client.Plugin.ProxyApi.Contracts
{
    // The interface the plugin publishes to other parts of the agent.
    public interface IClientProxyApi
    {
        // Proxy configured in the central data store.
        Task<Proxy> GetProxyAsync();

        // Registration id of the tenant.
        Task<string> GetTenantIdAsync();
    }
}
