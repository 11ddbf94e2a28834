using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The offer segments the game server puts the player in; they are asked for again each time the
/// game comes back from pause, and stay as they are while the server does not answer.
/// </summary>
public class OfferManager : IOfferManager
{
    private readonly List<string> _segments = new List<string>();

    public IEnumerable<string> GetActiveSegemtns()
    {
        return _segments;
    }

    public void OnPause(bool paused)
    {
        if (paused)
        {
            return;
        }
        GameServer.Instance.Request("offers/segments", null, response =>
        {
            if (response != null)
            {
                _segments.Clear();
                _segments.AddRange(JsonConvert.DeserializeObject<List<string>>(response));
            }
        });
    }
}
