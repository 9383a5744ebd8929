/*
 * Adds an IikoSink option to Serilog's WriteTo configuration so that a logger routes its events
 * into the iiko plugin log.
 */
using System;
using Serilog;
using Serilog.Configuration;

namespace Plugin.Extension
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null
        )
        {
            // The provider, null unless given, goes straight to the sink for message rendering,
            // and the returned configuration allows further chaining.
            return loggerConfiguration.Sink(
                new global::Plugin.Extension.LogEventSinks.IikoSink(formatProvider)
            );
        }
    }
}
