using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core;
using UnityEngine;

/// <summary>
/// The magic box shop's lots, read from Resources/ShopElements, with the saved collection applied.
/// </summary>
public class MagicBoxController
{
    public const string DATA_PATH = "ShopElements";

    private List<ShopElement> _elements = new List<ShopElement>();

    /// <summary>
    /// The shop config: its lots.
    /// </summary>
    public class Data : ScriptableObject
    {
        public List<ShopElement> elements = new List<ShopElement>();
    }

    /// <summary>
    /// A fresh copy of the config, so runtime changes never reach the loaded asset.
    /// </summary>
    public void ReadShopElementsData()
    {
        Data data = Resources.Load<Data>(DATA_PATH);
        _elements = data == null ? new List<ShopElement>() : Object.Instantiate(data).elements;
    }

    /// <summary>
    /// Saved entries are matched by save id; unknown ids are skipped.
    /// </summary>
    public void ApplyProgress()
    {
        CollectionBlock block = StorageController.Instance.SavesData == null ? null : StorageController.Instance.SavesData.CollectionBlock;
        if (block == null || block.CollectionItemSave == null)
        {
            return;
        }
        foreach (CollectionItemSave item in block.CollectionItemSave)
        {
            ShopElement element = _elements.FirstOrDefault(x => x.SaveId == item.SaveId);
            if (element != null)
            {
                element.Available = item.IsAvailable;
                element.Locked = item.Locked;
            }
        }
    }

    /// <summary>
    /// The wardrobe category of the lot; null for an unknown id.
    /// </summary>
    public string GetCategoryById(string id)
    {
        ShopElement element = GetShopElementById(id);
        return element == null ? null : element.Data.Category;
    }

    public IEnumerable<ShopElement> GetAllShopElements()
    {
        return _elements;
    }

    /// <summary>
    /// Null when no lot has the id.
    /// </summary>
    public ShopElement GetShopElementById(string id)
    {
        return _elements.FirstOrDefault(x => x.Id == id);
    }

    public ShopElement GetShopElementBySaveId(int saveId)
    {
        return _elements.FirstOrDefault(x => x.SaveId == saveId);
    }

    /// <summary>
    /// Back to the config, then the current save applied.
    /// </summary>
    public void Reset()
    {
        ReadShopElementsData();
        ApplyProgress();
    }
}
