/*
 * Sets up the plugin when the host creates it and tears it down on Dispose. The constructor
 * configures Serilog to write to Sentry and to the iiko log, initializes the view session, and
 * then runs Ixtano.Main, which receives the shared subscription stack. A startup exception is
 * logged to the host log instead of being rethrown. Dispose stops Main, releases the subscriptions
 * in reverse order, shuts down the view session and flushes the logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Awesome.Iiko.ViewSession;
using Plugin.Extension;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry.Serilog;
using Serilog;

namespace Plugin
{
    [PluginLicenseModuleId(21016318)]
    public sealed class EntryPoint : IFrontPlugin
    {
        /// <summary>
        /// Holds the subscriptions passed to Ixtano.Main.Run; a stack makes Dispose release them
        /// last-in, first-out.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            try
            {
                // Runs first because Serilog's static logger stays silent until configured, so
                // earlier log calls would be lost.
                InitializeComponents();

                ViewSession.Initialize();

                Ixtano.Main.Run(subscriptions);

                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                    Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
            }
            catch (Exception e)
            {
                // Uses the host log, since Serilog may not be configured if the failure happened
                // early.
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();

            Ixtano.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = "https://SENTRY_PUBLIC_KEY@sentry.example/49";
                    item.SendDefaultPii = true;
                    item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 300;
                    item.Environment = Consts.ReleaseType;
                    item.Release = Consts.ReleaseVersion;
                    // Information and above become breadcrumbs, but only Warning and above are
                    // sent as Sentry events, which is why the start message is logged as a
                    // warning.
                    item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                    item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                    item.DefaultTags.Add("ProjectName", Consts.ProjectName);
                    item.DefaultTags.Add("SourceName", Consts.SourceName);
                    item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                    item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);

                    // Reads the host terminal and restaurant once, so these tags stay fixed for
                    // the logger's lifetime.
                    AddIikoTags(item);
                }).WriteTo.IikoSink()
                .CreateLogger();
        }

        private static void AddIikoTags(SentrySerilogOptions item)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);

            var rest = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", rest.Name);
            item.DefaultTags.Add("DepartmentCode", rest.DepartmentCode);
        }

        public void Dispose()
        {
            try
            {
                // InvalidComObjectException is ignored here and below, while other exceptions are
                // logged so shutdown carries on.
                Ixtano.Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException)
            {
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Pop removes each subscription before its Dispose runs, so one that throws doesn't
            // stop the loop.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException)
                {
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            try
            {
                ViewSession.Shutdown();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            // Flushes pending Sentry events and resets the static logger, so the final message
            // goes to the host log.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
