/*
 * Draws one button that logs a Facebook achievement-unlocked app event with a description
 * parameter and updates the menu status text.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        public AppEvents()
        {
        }

        protected override void GetGui()
        {
            if (Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                FB.LogAppEvent(
                  "fb_mobile_achievement_unlocked",
                  parameters: new Dictionary<string, object>() {
                    { "fb_description", "Clicked 'Log AppEvent' button" },
                  });

                // The log line ends with FB.AppId so the event can be looked up under this app's
                // analytics.
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
