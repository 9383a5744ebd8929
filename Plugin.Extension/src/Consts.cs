/*
 * Holds compile-time constants for licensing, logging endpoints, release metadata and plugin
 * naming.
 */
namespace Plugin.Extension
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string IikoUserPin = "<USER_PIN>";
        public const string SentryDsn = "https://<SENTRY_KEY>@sentry.example/<PROJECT_ID>";
        public const string ElkUrl = "https://elk.example";
        /// <summary>
        /// Being const, these values are copied into referencing assemblies at compile time, so
        /// changing them means rebuilding those assemblies.
        /// </summary>
        public const string ReleaseVersion = "0.5.7";
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-ixtano";
        public const string SourceName = "plugin";
        public const string PluginName = "IxtanoPlugin";
    }
}
