// Stand-in for the agent's logging library: writes each entry to standard error.
using System;

namespace Torritix.SupportAssist.Client.Logger
{
    public interface ILogger
    {
        void Info(string message);
        void Error(string message);
    }

    public static class LogManager
    {
        public static ILogger GetLogger(Type type, string name) => new ConsoleLogger(type);

        private class ConsoleLogger : ILogger
        {
            private readonly Type _type;

            public ConsoleLogger(Type type)
            {
                _type = type;
            }

            public void Info(string message) => Write("INFO", message);
            public void Error(string message) => Write("ERROR", message);

            private void Write(string level, string message) =>
                Console.Error.WriteLine($"{level} {_type.Name}: {message}");
        }
    }
}
