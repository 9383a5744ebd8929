using System;
using System.Collections.Generic;
using Serilog;

namespace Plugin.Ixtano
{
    /// <summary>
    /// Starts and stops the plugin's features. A feature pushes its subscriptions on the stack that
    /// EntryPoint disposes in reverse order on unload; this part of the program holds no feature yet.
    /// </summary>
    public static class Main
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            Log.Information("Features started.");
        }

        public static void Stop()
        {
            Log.Information("Features stopped.");
        }
    }
}
