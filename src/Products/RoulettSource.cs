/*
 * Describes a roulette reward as a product source. Its action looks up the roulette named by
 * RoulettId and opens the reward dialog with it, and its balance is the saved count of free spins.
 */
using UnityEngine;

namespace Products
{
	[CreateAssetMenu(menuName = "Products/Sources/RoulettSource")]
	public class RoulettSource : ProductSourceExtended
	{
		[SerializeField] protected AssetBundleGameObject m_Prefab = null;
		public string RoulettId = "";

		public override UIRewardItem GetUI()
		{
			var instance = m_Prefab.GetSource();

			if (instance)
			{
				return instance.GetComponent<UIRewardItem>();
			}
			else
			{
				return null;
			}
		}

		public override void DoAction(int count)
		{
			Roulette roulette = MonoSingleton<GameController>.Instance.Roulette.GetRouletteById(this.RoulettId);
			ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("RouletteRewardDialog", null, roulette);
		}

		public override int GetProductBalance()
		{
			// Balance is 0 while the storage controller has no instance or no saves are loaded, so
			// the getter never reads missing save data.
			if (!MonoSingleton<Assets.Scripts.Core.StorageController>.HasInstance
				|| MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData == null)
			{
				return 0;
			}
			return MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SavesData.Roulette.GetFreeSpinsCount();
		}
	}
}
