/*
 * Load step that, when a Facebook login exists, asks the game server to update account data and
 * waits for its conflict resolver to report Resolved before completing; without a login it
 * completes at once. Until the status is Resolved, the callback schedules itself again through
 * InvokeHelper with a delay argument of 1, so the step keeps polling. On Resolved, a logged-in
 * friends platform also loads friends and checks invitees, and then the step completes.
 */
using Facebook.Unity;
using UnityEngine;


public class CompareProgressOperation : GameLoadOperation
{
    public override void Do()
    {
        if (FB.IsLoggedIn)
        {
            GameServer.Instance.UpdateAccountData(OnProgressComparingResolved);
        }
        else
        {
            CompleteOperation();
        }
    }

    private void OnProgressComparingResolved()
    {
        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            UnityEngine.Debug.LogFormat("OnProgressComparingResolved() called, CurrentResolveStatus: {0}", GameServer.Instance.conflictResolver.CurrentResolveStatus);
        }
        var status = GameServer.Instance.conflictResolver.CurrentResolveStatus;
        switch (status)
        {
            case CompareProgressStatus.Resolved:
                if (MonoSingleton<SocialController>.Instance.FriendsPlatform.IsLoggedIn())
                {
                    MonoSingleton<SocialController>.Instance.FriendsPlatform.LoadFriends();
                    MonoSingleton<SocialController>.Instance.FriendsPlatform.FBCheckInvitee();
                }
                CompleteOperation();
                break;
            default:
                InvokeHelper.Invoke(OnProgressComparingResolved, 1);
                break;
        }
    }
}
