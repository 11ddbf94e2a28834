using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Facebook canvas payments: the game server lists the payments not yet confirmed, and each is
/// confirmed with the server before it counts. Ready only while signed in to Facebook.
/// </summary>
public class FBPaymentSystem
{
    /// <summary>Payment ids whose confirmation has not come back.</summary>
    public readonly HashSet<string> Unconfirmed = new HashSet<string>();

    public bool IsInitialized()
    {
        return FB.IsInitialized && FB.IsLoggedIn;
    }

    /// <summary>
    /// A payment stays unconfirmed until the server answers for it (never while it is offline).
    /// </summary>
    public void CheckPaymentsOnServer(List<FBPaymentDTO> payments)
    {
        foreach (FBPaymentDTO payment in payments ?? new List<FBPaymentDTO>())
        {
            Unconfirmed.Add(payment.id);
            GameServer.Instance.Request("payments/confirm", payment.id, response =>
            {
                if (response != null)
                    Unconfirmed.Remove(payment.id);
            });
        }
    }
}
