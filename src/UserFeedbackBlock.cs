using GameDevWare.Serialization;

/// <summary>
/// The user feedback save block (SavesData "UF"): whether the player was asked for feedback.
/// </summary>
[TypeSerializer(typeof(ExtendedSaveItemSerializer<UserFeedbackBlock>))]
public class UserFeedbackBlock
{
    [ExtendedDataMember("r")]
    public bool FeedbackRequested;
}
