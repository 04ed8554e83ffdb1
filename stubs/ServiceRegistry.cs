// Stand-in for the agent's service registry library and its central data store plug-in.
using System;
using System.Threading.Tasks;
using Torritix.Client.Framework.Interfaces;
using Torritix.SupportAssist.Client.DomainModel;

namespace Torritix.SupportAssist.Client.ServiceRegistry
{
    public interface IPluginResolver
    {
        object GetInternalPlugin(IAgent agent, Type type);
    }

    public class PluginResolver : IPluginResolver
    {
        public object GetInternalPlugin(IAgent agent, Type type) => agent.GetPlugin(type);
    }

    public interface ICentralDataStore
    {
        Task<Proxy> GetProxyAsync();
        Task<RegisterResponse> GetRegistrationDetailsAsync();
    }

    // Stand-in for the central data store plug-in: answers with what is stored in it.
    public class CentralDataStorePlugin : ICentralDataStore
    {
        public Proxy Proxy { get; set; }
        public RegisterResponse Registration { get; set; }

        public Task<Proxy> GetProxyAsync() => Task.FromResult(Proxy);
        public Task<RegisterResponse> GetRegistrationDetailsAsync() => Task.FromResult(Registration);
    }
}
