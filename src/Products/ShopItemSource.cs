/*
 * Describes a shop item reward as a product source, keyed by shopItemId. Its action closes every
 * open dialog, then either unlocks the item silently and opens the wardrobe on its category, or,
 * for a location item, unlocks it after any customization reward step. Its balance is the coin
 * count, and it gives no amount text.
 */
using UnityEngine;

namespace Products
{
	[CreateAssetMenu(menuName = "Products/Sources/ShopItemSource")]
	public class ShopItemSource : ProductSourceExtended
	{
		public string shopItemId = "";
		[SerializeField] private AssetBundleGameObject m_Prefab = null;
		/// <summary>
		/// Icon that UIGiftRequestItem sets on the gift row in place of the prefab's own.
		/// </summary>
		public AssetBundleSprite icon;

		public override void DoAction(int count)
		{
			ManagerLocator.Get<IDialogManager>().CloseAllOpenedDialogs(null);
			var shopItem = MonoSingleton<GameController>.Instance.MagicBox.GetShopElementById(shopItemId);

			if (!GameManager.SceneModule.IsLocationItem(shopItem.Data.LocationOptions))
			{
				MonoSingleton<GameController>.Instance.MyShop.UnlockLotSilent(shopItemId);
				var uiGameWindow = MonoSingleton<UIMainController>.Instance.MainUIDialog;
				var category = MonoSingleton<GameController>.Instance.MagicBox.GetCategoryById(shopItem.Id);
				uiGameWindow.OpenWardrobe(category, shopItem.Id);
			}
			else
			{
				var customization = shopItem.CreateCustomization();
				// With a customization, unlocking waits until ReceiveReward calls back; without
				// one the item unlocks at once.
				if (customization != null)
				{
					customization.ReceiveReward(() =>
					{
						MonoSingleton<GameController>.Instance.MyShop.UnlockElement(shopItem, false);
					});

				}
				else
				{
					MonoSingleton<GameController>.Instance.MyShop.UnlockElement(shopItem, false);
				}
			}
		}

		public override int GetProductBalance()
		{
			return GameManager.Managers.CurrencyGetter.GetCurrency(CrossCurrency.Coins);
		}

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

		public override string GetUIText(int count)
		{
			return string.Empty;
		}
	}
}
