using System.Collections.Generic;

/// <summary>
/// The game server's answer to the periodic check: unconfirmed Facebook payments and the counts of
/// friends' requests and gifts waiting in the inbox.
/// </summary>
public class CheckData
{
    public List<FBPaymentDTO> payments = new List<FBPaymentDTO>();
    public int requests;
    public int gifts;
}
