using Facebook.Unity;
using GameDevWare.Serialization;

/// <summary>
/// The invitations save block; a missing block reads as an empty one (InvitationHistorySerializer).
/// </summary>
[TypeSerializer(typeof(InvitationHistorySerializer))]
public class InvitationHistory
{
    /// <summary>
    /// The Facebook user whose invite brought this player in; empty when none did.
    /// </summary>
    [ExtendedDataMember("fbi")]
    public string FBInviterId;

    /// <summary>
    /// Takes the inviter from the Facebook app link the game was opened with (its ref).
    /// </summary>
    public void UpdateFBInviterId()
    {
        FB.GetAppLink(result => FBInviterId = result.Ref);
    }
}
