/*
 * Saves the shop collection state and the first-use shop progress. UpdateBlock rebuilds the item
 * list from MagicBox's shop elements. FUEShopStep is stored as a plain int and read as
 * FUEsShopStep bit flags by CheckFUEShopFlags and AddFUEShopFlag.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;


[TypeSerializer(typeof(ExtendedSaveItemSerializer<CollectionBlock>))]
public class CollectionBlock
{
    public enum FUEsShopStep
    {
        None = 0,
        FirstEnable = 1,
        OpenTab = 2,
        BuyElement = 4,
        /// <summary>
        /// int.MaxValue sets every bit except the sign bit.
        /// </summary>
        All = int.MaxValue
    }

	[ExtendedDataMember("col")]
	public List<CollectionItemSave> CollectionItemSave { get; set; }
	[ExtendedDataMember("fue")]
	public int FUEShopStep { get; set; }

	public void UpdateBlock()
	{
		UpdateMyShop();
	}

	/// <summary>
	/// Returns true only when every required bit is set and every absent bit is clear. For example,
	/// with step 3 (FirstEnable and OpenTab), required OpenTab and absent BuyElement: 3 &amp; 2
	/// equals 2, and ~3 &amp; 4 equals 4, so the result is true. With the default None for both
	/// arguments, the result is always true.
	/// </summary>
	public bool CheckFUEShopFlags(FUEsShopStep required = FUEsShopStep.None, FUEsShopStep absent = FUEsShopStep.None)
	{
		FUEsShopStep step = (FUEsShopStep)FUEShopStep;
		if ((step & required) != required)
		{
			return false;
		}
		if ((~(int)step & (int)absent) != (int)absent)
		{
			return false;
		}
		return true;
	}

	public void AddFUEShopFlag(FUEsShopStep add)
	{
		FUEsShopStep step = (FUEsShopStep)FUEShopStep;
		// Flags are only ever added here. This method never clears a bit.
		FUEShopStep = (int)step | (int)add;
	}

	private void UpdateMyShop()
	{
		List<CollectionItemSave> list = new List<CollectionItemSave>();
		IEnumerable<ShopElement> allShopElements = MonoSingleton<GameController>.Instance.MagicBox.GetAllShopElements();
		foreach (ShopElement item in allShopElements)
        {
            CollectionItemSave val = new CollectionItemSave();
			val.SaveId = item.SaveId;
			val.IsAvailable = item.Available;
			val.Locked = item.Locked;
			list.Add(val);
		}
		// If the shop yields no elements, the previously saved list is kept instead of being
		// replaced by an empty one.
		if (list.Count > 0)
		{
			CollectionItemSave = list;
		}
	}
}
