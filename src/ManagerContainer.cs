using UnityEngine;

/// <summary>
/// The meta-game managers (energy, currency, teams, rating, offers) and their settings, shipped as the Resources
/// asset "ManagerContainer". Each manager is made on first use.
/// </summary>
public class ManagerContainer : ScriptableObject
{
    public int maxEnergy;
    /// <summary>Seconds for one energy point to come back.</summary>
    public int energyRecoveryTime;

    private EnergyManager _energyManager;
    private CurrencyManager _currency;
    private TeamsController _teams;
    private AvatarManager _avatars;
    private RatingController _rating;
    private IOfferManager _offers;

    /// <summary>Kept across scene loads.</summary>
    public EnergyManager EnergyManager
    {
        get
        {
            if (_energyManager == null)
            {
                _energyManager = new GameObject("EnergyManager").AddComponent<EnergyManager>();
                _energyManager.MaxEnergy = maxEnergy;
                _energyManager.RecoveryTime = energyRecoveryTime;
                DontDestroyOnLoad(_energyManager.gameObject);
            }
            return _energyManager;
        }
    }

    /// <summary>Kept across scene loads.</summary>
    public AvatarManager AvatarManager
    {
        get
        {
            if (_avatars == null)
            {
                _avatars = new GameObject("AvatarManager").AddComponent<AvatarManager>();
                DontDestroyOnLoad(_avatars.gameObject);
            }
            return _avatars;
        }
    }

    public CurrencyManager CurrencyGetter
    {
        get { return _currency ?? (_currency = new CurrencyManager()); }
    }

    public TeamsController TeamsController
    {
        get { return _teams ?? (_teams = new TeamsController()); }
    }

    public RatingController RatingController
    {
        get { return _rating ?? (_rating = new RatingController()); }
    }

    public IOfferManager OfferManagerGetter
    {
        get { return _offers ?? (_offers = new OfferManager()); }
    }
}
