// Stand-in for Awesome.Iiko.ViewSession, the library behind the plugin's windows: no desktop UI of
// the host runs here, so a session has nothing to open or close.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
