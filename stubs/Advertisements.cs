// Stand-in for Unity's ad service (UnityEngine.Advertisements). Ads are a service and are not rebuilt:
// Initialize does nothing, Show shows nothing and only counts that it was asked.
namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
    }

    public static class Advertisement
    {
        public static int showsAsked { get; private set; }

        public static void Initialize(string appId, bool testMode) { }
        public static void Show(string zoneId, ShowOptions options) { showsAsked++; }
    }
}
