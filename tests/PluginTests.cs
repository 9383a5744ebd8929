/*
 * Tests load and unload the plugin class against a host context whose log writes into a string,
 * then check the lines it wrote. A third test drives the host sink directly and checks how each
 * Serilog level becomes a host log line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.Extension;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    /// <summary>
    /// One class, so that the tests of the static host context and logger run one after another.
    /// </summary>
    public class PluginTests
    {
        private readonly StringWriter _hostLog = new StringWriter();

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with an empty log
        /// writer and a filled host context.
        /// </summary>
        public PluginTests()
        {
            PluginContext.Log = new HostLog(_hostLog);
            PluginContext.Operations = new HostOperations(
                new Terminal { Id = Guid.NewGuid(), Name = "Till 1" },
                new Restaurant { Name = "Cafe", DepartmentCode = "D-01" });
        }

        /// <summary>
        /// The writer ends with a newline, and RemoveEmptyEntries drops the empty piece after it,
        /// so Lines.Last() is the last line written.
        /// </summary>
        private string[] Lines =>
            _hostLog.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

        [Fact]
        public void LoadAndUnloadWriteStartAndStopToHostLog()
        {
            new EntryPoint().Dispose();

            Assert.Contains("WARN Start project:\"iiko-ixtano\", version:\"0.5.7\", env:\"dev\"", Lines);
            Assert.DoesNotContain(Lines, line => line.StartsWith("ERROR"));
            Assert.Equal("INFO Plugin stopped.", Lines.Last());
        }

        [Fact]
        public void LoadOnFailingHostLogsErrorAndStillUnloads()
        {
            // Without host operations, load fails, and the test expects that failure to be logged
            // while unload still runs.
            PluginContext.Operations = null;

            new EntryPoint().Dispose();

            Assert.Contains(Lines, line => line.StartsWith("ERROR ") && line.Contains("NullReferenceException"));
            Assert.Equal("INFO Plugin stopped.", Lines.Last());
        }

        [Fact]
        public void HostSinkMapsLevelsAndRendersWithFormatProvider()
        {
            var exception = new InvalidOperationException("boom");
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose()
                .WriteTo.IikoSink(new CultureInfo("de-DE")).CreateLogger())
            {
                logger.Error(exception, "failed");
                // With de-DE the value 1.5 renders as "1,5", which shows that the sink formats
                // with the given provider.
                logger.Error("error {Value}", 1.5);
                logger.Information("info");
                logger.Warning("warning");
                logger.Debug("debug");
                logger.Verbose("verbose");
                logger.Fatal("fatal");
            }

            // Debug, Verbose and Fatal all end up as WARN lines, in the order they were logged.
            Assert.Equal(
                new[] { "ERROR failed " + exception, "ERROR error 1,5", "INFO info", "WARN warning", "WARN debug", "WARN verbose", "WARN fatal" },
                Lines);
        }
    }
}
