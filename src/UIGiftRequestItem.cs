/*
 * Fills an inbox row for a gift that carries a product and turns a click into using it.
 * OnOriginSet shows the product's reward prefab with a label chosen by source type, or drops the
 * row when there is no product. OnButtonClick uses the product and removes the row.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;



public class UIGiftRequestItem : UIRequestItem
{
    public Image giftIcon;
    public TMP_Text giftAmount;

    protected override void OnOriginSet()
    {
        Products.Product product = Origin.Product;
        if (product != null)
        {
            OperationTextElement.text = Language.Get("LivesInbox.ItemAcceptLabel", "Facebook");
            var giftItem = gameObject.InstantiateClone(product.Source.GetUI(), giftIcon.transform, Sibling.SetAsLastSibling);
            giftItem.textElement.gameObject.SetActive(false);
            giftItem.transform.localScale = Vector2.one;
            // The amount text from the source is replaced for lives and roulette gifts; shop items
            // keep ShopItemSource's empty text and get their own icon instead.
            giftAmount.text = Origin.Product.Source.GetUIText(Origin.Product.Count);

            if (Origin.Product.Source is Products.LivesSource)
            {
                giftAmount.text = Language.Get("LivesInbox.Accept", "Facebook");
            }

            if (Origin.Product.Source is Products.RoulettSource)
            {
                giftIcon.transform.localScale = Vector2.one;
                giftAmount.text = Language.Get("OneReelShow.Spin", "Common");
            }

            if (Origin.Product.Source is Products.ShopItemSource)
            {
                giftItem.SetIcon(((Products.ShopItemSource)product.Source).icon.GetSource());
            }
        }
        else
        {
            Origin.Remove();
            InboxContainer.Remove(this);
            gameObject.SetActive(false);
        }
    }

    public override void OnButtonClick()
    {
        if (Origin.Product.CanBeUsed())
        {
            // Shop items are used at once, and other products only after the message animation
            // calls back; the row is removed right away in both cases.
            if (Origin.Product.Source is Products.ShopItemSource)
            {
                Origin.Product.Use();
            }
            else
            {
                MonoSingleton<MessagesManager>.Instance.ShowAnimtion(Origin.Product, () => {
                    Origin.Product.Use();
                });
            }
            Origin.Remove();
            InboxContainer.Remove(this);
            gameObject.SetActive(false);
        }
    }
}
