/// <summary>
/// The user feedback save block (SavesData "UF"); it holds no values yet and is written as an
/// empty object.
/// </summary>
[TypeSerializer(typeof(ExtendedSaveItemSerializer<UserFeedbackBlock>))]
public class UserFeedbackBlock
{
}
