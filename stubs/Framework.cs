// Stand-in for the agent's framework library: the agent that loads plug-ins, and its annotations.
using System;
using System.Linq;

namespace Torritix.Client.Framework.Interfaces
{
    public interface IAgent
    {
        // One of the agent's loaded plug-ins of the given type, or null.
        object GetPlugin(Type type);
    }

    public interface IFrameworkPlugin
    {
        void OnStartPlugin();
        void OnStopPlugin();
    }
}

namespace Torritix.Client.Framework.Common
{
    using Torritix.Client.Framework.Interfaces;

    // Stand-in for the agent: holds the plug-ins it has loaded.
    public class Agent : IAgent
    {
        private readonly object[] _plugins;

        public Agent(params object[] plugins)
        {
            _plugins = plugins;
        }

        public object GetPlugin(Type type) => _plugins.FirstOrDefault(type.IsInstanceOfType);
    }
}

namespace Torritix.Client.Framework.Common.Annotations
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginRequiresAttribute : Attribute
    {
        public string Id { get; set; }
        public string Version { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PluginAttribute : Attribute
    {
        public PluginAttribute(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; }
        public string Name { get; }
        public string Version { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class DescriptorAttribute : Attribute
    {
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PublisherAttribute : Attribute
    {
        public string Name { get; set; }
        public string Website { get; set; }
        public string Support { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PublishedInterfaceAttribute : Attribute
    {
        public PublishedInterfaceAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
