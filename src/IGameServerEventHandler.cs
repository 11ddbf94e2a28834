using System.Collections.Generic;
using M3Tournaments;

/// <summary>
/// EventManager handler of the game server's callbacks (registered by Boot).
/// </summary>
public interface IGameServerEventHandler
{
    void OnCheckDataReceived(CheckData checkData);

    void OnM3TournamentDataReceived(List<M3TournamentDTO> m3Tournaments);

    void ConnectionStatusChanged(bool isConnected);
}
