using Serilog;

namespace Plugin.Ixtano
{
    /// <summary>
    /// The plugin's own context, set up after the logger so that its errors reach Sentry and the host.
    /// </summary>
    public static class PluginContext
    {
        public static void Initialize()
        {
            Log.Information("Plugin context initialized.");
        }
    }
}
