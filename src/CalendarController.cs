/// <summary>
/// The events calendar, whose days the game server provides.
/// </summary>
public class CalendarController : BaseGameUnit
{
    private string _data;

    /// <summary>
    /// Keeps the server's answer; when the request fails the last loaded calendar stays.
    /// </summary>
    public void LoadDataFromServer()
    {
        GameServer.Instance.Request("calendar", null, response =>
        {
            if (response != null)
                _data = response;
        });
    }
}
