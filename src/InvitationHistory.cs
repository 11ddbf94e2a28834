using GameDevWare.Serialization;

/// <summary>
/// The invitations save block; a missing block reads as an empty one (InvitationHistorySerializer).
/// </summary>
[TypeSerializer(typeof(InvitationHistorySerializer))]
public class InvitationHistory
{
}
