/*
 * Action that, on force-finish in the named scene, carries a purchased building skin option over
 * to a shop lot identified by a new save id. When the option is purchased, it unlocks the matching
 * shop element, saves, and makes sure the collection save list holds an available, unlocked entry
 * for that id.
 */
using Assets.Scripts.Core;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChangeShopItemSaveIdAndOpenInShopIfOptionAlreadyPurchasedAction : ScActionBase
{
    [SerializeField]
    private int _newLotSaveId;
    [SerializeField]
    private string _elementName;
    [SerializeField]
    private string _sceneName;
    [SerializeField]
    private string _skinOption;

    public override void ForceFinish()
    {
        base.ForceFinish();
        // In any other current scene, the action stops right after the base ForceFinish.
        if (!GameManager.SceneModule.CurrentScene.Equals(_sceneName))
            return;
        var building = GameController.Instance.Locations == null ? null : GameController.Instance.Locations.GetBuildingByName(_elementName);
        if (building != null && building.SkinOptions.ContainsKey(_skinOption))
        {
            BuildingSkinOption option = building.SkinOptions[_skinOption];
            if (option.Purchased)
            {
                List<CollectionItemSave> saveData = StorageController.Instance.SavesData.CollectionBlock.CollectionItemSave;
                CollectionItemSave save = saveData.FirstOrDefault(x => x.SaveId == _newLotSaveId);
                ShopElement newElement = GameController.Instance.MagicBox.GetShopElementBySaveId(_newLotSaveId);
                if (newElement != null)
                {
                    newElement.Locked = false;
                }
                StorageController.Instance.SaveAll();
                // An entry is added only when no save with this id exists; an existing entry is
                // left unchanged.
                if (save == null)
                    saveData.Add(new CollectionItemSave
                    {
                        SaveId = _newLotSaveId,
                        IsAvailable = true,
                        Locked = false
                    });
            }
        }
    }
}
