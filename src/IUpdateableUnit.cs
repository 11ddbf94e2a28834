/// <summary>
/// A game unit that GameController ticks every frame once the game has started.
/// </summary>
public interface IUpdateableUnit
{
    void Update();
}
