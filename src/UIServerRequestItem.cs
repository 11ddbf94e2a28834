/*
 * Fills an inbox row for a server request or gift and handles accepting it. OnOriginSet picks the
 * label from the request kind and sender, shows the product's reward prefab or a plain gift box,
 * and starts the avatar download. OnButtonClick disables the row and calls Accept. OnResponce then
 * applies an incoming gift and removes the row, or re-enables the row when the call fails.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class UIServerRequestItem : UIRequestItem
{
    private const float NOT_INTERACTABLE_ALPHA = 0.5f;

	public GameObject waitIcon;

    public CanvasGroup canvasGroup;

	public Image arrowIconImage;

	public GameObject giftBox;
	public GameObject giftIcon;
	public TMP_Text giftAmount;
	
	protected override void OnOriginSet()
	{
		var request = Origin as ServerRequestInfo;

		// With a non-request origin the item is hidden.
		if (request == null)
		{
			InboxContainer.Remove(this);
			gameObject.SetActive(false);
			return;
		}
        
		string senderName = !string.IsNullOrEmpty(request.name) ? request.name : Language.Get("PlayerNameDefault",
			"Common");

		// Incoming gifts get a label by sender: user id 1 gets a fixed reward label, team members
		// and life senders get labels that name the sender, and other gifts get a plain accept
		// label. Requests always get the send label.
		if (!request.isRequest)
		{
			if (request.user == 1)
			{
				OperationTextElement.text = Language.Get("InboxDialog.RewardDorbeRo", "Facebook");
			}
			else if (IsTeamMember(request.user))
			{
				OperationTextElement.text = string.Format(Language.Get("InboxDialog.TeamSend", "Facebook"), senderName);
			}
			else
			{
				if (Origin.Product != null && ((Origin.Product.Source is Products.InfinityLivesSource) || (Origin.Product.Source is Products.LivesSource)))
				{
					OperationTextElement.text = string.Format(Language.Get("InboxDialog.PlayerSentLife", "Facebook"), senderName);
				}
				else
				{
					OperationTextElement.text = Language.Get("LivesInbox.ItemAcceptLabel", "Facebook");
				}
			}
		}
		else
		{
			OperationTextElement.text = Language.Get("LivesInbox.ItemSendLabel", "Facebook");
		}

		// Without a product or a UI prefab, the row shows the gift box and hides the amount text.
		var uiPrefab = Origin.Product == null ? null : Origin.Product.Source.GetUI();

		if (uiPrefab)
		{
			giftBox.SetActive(false);

			var giftItem = gameObject.InstantiateClone(uiPrefab, giftIcon.transform, Sibling.SetAsLastSibling);
			giftItem.textElement.gameObject.SetActive(false);
			giftItem.transform.localScale = Vector2.one;
			giftAmount.text = Origin.Product.Source.GetUIText(Origin.Product.Count);

			if (Origin.Product.Source is Products.LivesSource)
			{
				giftAmount.text = Language.Get(!request.isRequest ? "LivesInbox.Accept" : "SendHearts.Send", "Facebook");
			}

			if (Origin.Product.Source is Products.RoulettSource)
			{
				giftIcon.transform.localScale = Vector2.one;
				giftAmount.text = Language.Get("OneReelShow.Spin", "Common");
			}
		}
		else
		{
			giftBox.SetActive(true);
			giftAmount.gameObject.SetActive(false);
		}

		GameManager.Managers.AvatarManager.GetAvatar(OnAvatarDownloaded, request.aid, request.fbid);

	}

	private bool IsTeamMember(int userId)
	{
		// Returns false when there is no current team or it has no members; otherwise the user
		// must match a member's Id.
		return GameManager.Managers.TeamsController.CurrentTeam != null
			&& GameManager.Managers.TeamsController.CurrentTeam.MembersCount > 0
			&& GameManager.Managers.TeamsController.CurrentTeam.MemberItems.Find((x) => x.Id == userId) != null;
    }

    private void OnAvatarDownloaded(Sprite sprite)
	{
		if (iconImage != null)
        {
            iconImage.sprite = sprite;
        }
	}

	public override void OnButtonClick()
	{
		var request = Origin as ServerRequestInfo;

		// An incoming gift that cannot be used now is ignored and the row stays active; requests
		// always go on to Accept.
		if (!request.isRequest && Origin.Product != null && !Origin.Product.CanBeUsed())
		{
			return;
		}
		// Interaction is turned off before Accept so the row cannot be clicked again while the
		// answer is pending; OnResponce turns it back on only on failure.
		SetInteractable(false);
		request.Accept(OnResponce);
	}

	private void OnResponce(bool ok)
	{
		if (ok)
		{
			if (!(Origin as ServerRequestInfo).isRequest)
			{
				if (Origin.Product != null)
				{
					if (Origin.Product.Source is Products.RoulettSource)
					{
						// Roulette gifts add a free spin to the roulette named by RoulettId and
						// are used at once; other gifts are used when the message animation calls
						// back.
						MonoSingleton<GameController>.Instance.Roulette.AddFreeSpin((Origin.Product.Source as Products.RoulettSource).RoulettId, RewardSourceType.Default);
						Origin.Product.Use();
					}
					else
					{
						MonoSingleton<MessagesManager>.Instance.ShowAnimtion(Origin.Product, () => {
							Origin.Product.Use();
						});
					}

				}
			}

			Origin.Remove();
			InboxContainer.Remove(this);
			gameObject.SetActive(false);
		}
		else
		{
			SetInteractable(true);
			ShowNoInternetConnection();
		}
	}
	
	public void SetInteractable(bool value)
	{
		canvasGroup.interactable = value;
		canvasGroup.alpha = value ? 1f : NOT_INTERACTABLE_ALPHA;
		waitIcon.SetActive(!value);
	}

	protected virtual void ShowNoInternetConnection()
	{
		Debug.Log("NOT implemented");
	}
}
