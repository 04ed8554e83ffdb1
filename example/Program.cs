// Does the agent's part: fills the central data store, loads the plug-in, starts it, asks it, stops it.
// Arguments: [proxy address] [tenant id]
using System;
using Torritix.Client.Framework.Common;
using Torritix.SupportAssist.Client.DomainModel;
using Torritix.SupportAssist.Client.Plugin.ProxyApi;
using Torritix.SupportAssist.Client.ServiceRegistry;

var store = new CentralDataStorePlugin
{
    Proxy = args.Length > 0 ? new Proxy { Address = args[0] } : null,
    Registration = args.Length > 1 ? new RegisterResponse { RegistrationId = args[1] } : null
};
var plugin = new ClientProxyApiManager(new Agent(store));

var info = plugin.GetAgentPluginInfo();
Console.WriteLine($"{info.PluginName} {info.PluginVersion} {info.PluginGuid}: {info.PluginDescription}");
plugin.OnStartPlugin();
Console.WriteLine($"Proxy: {(await plugin.GetProxyAsync())?.Address ?? "none"}");
Console.WriteLine($"Tenant id: {await plugin.GetTenantIdAsync()}");
plugin.OnStopPlugin();
