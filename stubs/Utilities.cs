// Stand-in for the agent's utilities library: the plug-in registers it and calls nothing on it.
namespace Torritix.SupportAssist.Client.Utilities.Contracts
{
    public interface IDllImports
    {
    }
}

namespace Torritix.SupportAssist.Client.Utilities
{
    public class DllImports : Contracts.IDllImports
    {
    }
}
