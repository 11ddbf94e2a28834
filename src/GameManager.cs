/*
 * Holds static references to shared modules. Init loads three of them from Resources, while the
 * referrals module comes from an asset bundle and stays null until LoadManagersFromBundles is
 * called.
 */
using Match3Engine;
using Referrals;
using UnityEngine;

public class GameManager
{
	public static ManagerContainer Managers { get; private set; }

	public static Match3Module Match3Module { get; private set; }

	public static SceneModule SceneModule { get; private set; }

	public static ReferralsModule ReferralsModule { get; private set; }

	public static void Init()
	{
		Managers = Resources.Load<ManagerContainer>("ManagerContainer");
		Match3Module = Resources.Load<Match3Module>("Match3Module");
		SceneModule = Resources.Load<SceneModule>("SceneModule");
	}

	public static void LoadManagersFromBundles()
	{
		// Needs the asset bundle loader instance to exist when this is called.
		ReferralsModule = MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<ReferralsModule>("referrals_bundle", "ReferralsModule", true);
	}
}
