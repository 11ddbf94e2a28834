/// <summary>
/// EventManager handler told when boosters are bought with coins and used in a level.
/// </summary>
public interface IBoostersEventHandler
{
    void OnBuyBooster(int coinsSpent);

    void OnUseBooster(BoosterType type);
}
