// Stand-in for the Facebook SDK for Unity (Facebook.Unity): init, the sign-in (it logs the user in
// and reports it through the callback), link sharing and app events (kept among the lines the
// engine stand-in prints), app links and the token refresh. Nothing reaches Facebook.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAppLinkResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { }

    sealed class Result : ILoginResult, IShareResult, IAppLinkResult, IAccessTokenRefreshResult
    {
        readonly string raw;
        public Result(string raw) { this.raw = raw; }
        public override string ToString() => raw;
    }

    public sealed class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        internal string permissions;
        internal DateTime expiration;

        public override string ToString() => "AccessToken(permissions=" + permissions + ", expires " + expiration.ToString("u") + ")";
    }

    public static class Constants
    {
        public static bool IsMobile => EngineHost.Mobile;
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;
        public static string AppId => EngineHost.FacebookAppId;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback = null)
        {
            AccessToken.CurrentAccessToken = new AccessToken { permissions = string.Join(",", permissions), expiration = DateTime.UtcNow.AddDays(60) };
            callback?.Invoke(new Result("logged in: " + AccessToken.CurrentAccessToken));
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            EngineHost.Print("fb share: " + contentURL + " \"" + contentTitle + "\" " + contentDescription);
            callback?.Invoke(new Result("shared " + contentURL));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            EngineHost.Print("fb event: " + logEvent + string.Concat((parameters ?? new Dictionary<string, object>()).Select(p => " " + p.Key + "=" + p.Value)));
        }

        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) => callback(new Result("no app link: the app was not opened from one"));

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                if (IsLoggedIn)
                    AccessToken.CurrentAccessToken.expiration = DateTime.UtcNow.AddDays(60);
                callback?.Invoke(new Result(IsLoggedIn ? "refreshed: " + AccessToken.CurrentAccessToken : "error: no user is logged in"));
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null) =>
                callback?.Invoke(new Result("no deferred app link: the app was not installed from one"));
        }

        internal static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }
    }
}

namespace Facebook.Unity.Example
{
    /// <summary>The Facebook example's menu base: OnGUI draws the menu's buttons through GetGui.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; }

        protected abstract void GetGui();

        void OnGUI() => GetGui();

        /// <summary>True when the host has clicked the button with this label.</summary>
        protected bool Button(string label) => EngineHost.clicks.Remove(label);

        protected void HandleResult(IResult result)
        {
            Status = result == null ? "Null Response" : "Success Response: " + result;
            LogView.AddLog(Status);
        }
    }

    public static class LogView
    {
        public static void AddLog(string log) => EngineHost.Print("fb log: " + log);
    }
}
