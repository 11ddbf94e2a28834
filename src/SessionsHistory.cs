using GameDevWare.Serialization;

/// <summary>
/// The sessions save block; a missing block reads as an empty one (SessionsHistorySerializer).
/// </summary>
[TypeSerializer(typeof(SessionsHistorySerializer))]
public class SessionsHistory
{
}
