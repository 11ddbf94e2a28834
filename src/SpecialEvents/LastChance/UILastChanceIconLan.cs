/*
 * Event icon that opens its event only in GardenScene. From any other scene it first checks
 * connectivity and then queues a redirect dialog whose continuation runs the base click. Closing
 * that dialog logs an icon-close event.
 */
using SpecialEvents.Analytics;
using UnityEngine;

namespace SpecialEvents.LastChance
{
    public class UILastChanceIconLan : UISpecialEventIcon
    {
        public override void OnButtonClick()
        {
            if (!GameManager.SceneModule.CurrentScene.Equals("GardenScene"))
            {
                // When offline, CheckInternet has already shown the no-connection dialog, so
                // nothing more happens here.
                if (!CheckInternet())
                {
                    return;
                }

                EventRedirectToScene data = new EventRedirectToScene(() => base.OnButtonClick(), true);
                string dialogMessage = Language.Get("Island.Event.Is.Not.Available.On.Scene", "Common");
                ManagerLocator.Get<IDialogManager>().OpenInQueue<BaseDialog>("RedirectToSceneDialog",
                    dialog => { EventManager.Instance.Call<IIslandAnalytics>( x => { x.IslandEventIconClose();}); }, 
                    data, dialogMessage);
            }
            else
            {
                base.OnButtonClick();
            }
        }

        private bool CheckInternet(string button_id = "EventIcon")
        {
            // The check fails if either the game server is offline or the device reports no
            // reachability. In that case it shows the no-connection dialog and logs the popup with
            // "UIRoot" and the button id.
            if (!GameServer.Instance.IsOnline() || Application.internetReachability == NetworkReachability.NotReachable)
            {
                ManagerLocator.Get<IDialogManager>().GetDialog<IslandNoConnectionDialog>("IslandNoConnectionDialog").Open();
                EventManager.Instance.Call<IIslandAnalytics>(x => { x.OnIslandInternetPopUp("UIRoot", button_id);});
                return false;
            }
            return true;
        }
    }
}
