/*
 * Describes the hearts reward as a product source. Its action adds the given count of hearts
 * through the game controller, its balance is the current heart count, and its UI is the
 * UIRewardItem on the prefab, or null when the prefab gives no object.
 */
using UnityEngine;

namespace Products
{
	[CreateAssetMenu(menuName = "Products/Sources/LivesSource")]
	public class LivesSource : ProductSourceExtended
	{
		[SerializeField] protected AssetBundleGameObject m_Prefab = null;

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
			MonoSingleton<GameController>.Instance.AddHearts(count);
		}

		public override bool CanBeDone()
		{
			// When hearts are at their limit, the full-lives dialog opens and the action is
			// refused; otherwise the base checks decide.
			if (MonoSingleton<GameController>.Instance.IsHeartsLimitReached())
			{
				ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("LivesFullDialog");
				return false;
			}

			return base.CanBeDone();
		}

		public override int GetProductBalance()
		{
			return MonoSingleton<GameController>.Instance.GetHearts();
		}
	}
}
