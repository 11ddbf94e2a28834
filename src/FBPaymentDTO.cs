/// <summary>
/// A Facebook payment the game server has not yet confirmed to the game.
/// </summary>
public class FBPaymentDTO
{
    public string id;
}
