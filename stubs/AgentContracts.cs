// Stand-in for the agent's contracts library: what an agent plug-in tells of itself.
using System;

namespace Torritix.SupportAssist.Client.AgentContracts
{
    public interface IAgentPlugin
    {
        AgentPluginInfo GetAgentPluginInfo();
    }

    public class AgentPluginInfo
    {
        public string PluginName { get; set; }
        public Guid PluginGuid { get; set; }
        public string PluginVersion { get; set; }
        public string PluginDescription { get; set; }
        public string PluginApiVersion { get; set; }
        public bool PluginEnabled { get; set; }
    }
}
