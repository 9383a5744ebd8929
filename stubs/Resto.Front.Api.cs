// Stand-in for Resto.Front.Api, the POS host's plugin API, which is not on this machine: only the
// members that the plugin calls. The host fills PluginContext before it creates the plugin.
using System;
using System.IO;

namespace Resto.Front.Api
{
    /// <summary>
    /// The class of a plugin assembly that the host creates on load and disposes on unload.
    /// </summary>
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static HostLog Log { get; set; }
        public static HostOperations Operations { get; set; }
    }

    /// <summary>
    /// The host log: each call is written as one line of level, message and exception.
    /// </summary>
    public class HostLog
    {
        private readonly TextWriter _writer;

        public HostLog(TextWriter writer)
        {
            _writer = writer;
        }

        public void Info(string message)
        {
            Write("INFO", message, null);
        }

        public void Warn(string message)
        {
            Write("WARN", message, null);
        }

        public void Error(string message)
        {
            Write("ERROR", message, null);
        }

        public void Error(string message, Exception exception)
        {
            Write("ERROR", message, exception);
        }

        private void Write(string level, string message, Exception exception)
        {
            _writer.WriteLine(exception == null ? $"{level} {message}" : $"{level} {message} {exception}");
        }
    }

    /// <summary>
    /// Answers the terminal and restaurant that the host was given.
    /// </summary>
    public class HostOperations
    {
        private readonly Terminal _terminal;
        private readonly Restaurant _restaurant;

        public HostOperations(Terminal terminal, Restaurant restaurant)
        {
            _terminal = terminal;
            _restaurant = restaurant;
        }

        public Terminal GetHostTerminal()
        {
            return _terminal;
        }

        public Restaurant GetHostRestaurant()
        {
            return _restaurant;
        }
    }

    public class Terminal
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class Restaurant
    {
        public string Name { get; set; }
        public string DepartmentCode { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// The licence module that the host checks for the plugin; the check is the host's own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
