// Stand-in for Firebase Analytics: each logged event is kept, in order, among the lines the
// engine stand-in prints.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => EngineHost.Print("event: " + name);
    }
}
