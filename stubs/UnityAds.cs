// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): placements load by the rule of
// AdNetwork (the game id is the id) and tell the listeners at once; showing a ready placement
// raises started, then finished, and leaves it unloaded.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static string gameId;
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static readonly HashSet<string> ready = new HashSet<string>();

        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);

        /// <summary>
        /// The testMode argument is ignored in this stub, whereas Unity Ads uses it to serve test
        /// ads.
        /// </summary>
        public static void Initialize(string gameId, bool testMode) => Advertisement.gameId = gameId;

        public static void Load(string placementId)
        {
            bool loads = AdNetwork.Loads(gameId);
            if (loads)
                ready.Add(placementId);
            foreach (IUnityAdsListener listener in listeners.ToList())
            {
                if (loads)
                    listener.OnUnityAdsReady(placementId);
                else
                    listener.OnUnityAdsDidError(AdNetwork.NoFill);
            }
        }

        public static bool IsReady(string placementId) => ready.Contains(placementId);

        public static void Show(string placementId)
        {
            if (!ready.Remove(placementId))
                return;
            listeners.ToList().ForEach(l => l.OnUnityAdsDidStart(placementId));
            listeners.ToList().ForEach(l => l.OnUnityAdsDidFinish(placementId, ShowResult.Finished));
        }

        internal static void Reset()
        {
            gameId = null;
            listeners.Clear();
            ready.Clear();
        }
    }
}
