/*
 * Drives one booster button's look. EnableObject sets the locked or unlocked appearance, then asks
 * GameController for the booster's count and selection and passes them to SetState, which switches
 * between a numbered badge and a plus icon.
 */
using Assets.Scripts;
using Match3Engine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoosterButton : MonoBehaviour
{
    public UITweenMoveAnimation Tween { get; private set; }

    public bool Interactable
    {
        set
        {
            this.buttonRef.interactable = value;
        }
        get
        {
            return this.buttonRef.interactable;
        }
    }

    public RectTransform Rect
    {
        get
        {
            return base.GetComponent<RectTransform>();
        }
    }

    private void Awake()
    {
        // Looked up only once here, so the tween must already sit on this object or a parent when
        // Awake runs.
        this.Tween = base.GetComponentInParent<UITweenMoveAnimation>();
    }

    /// <summary>
    /// A false status marks the button locked, halves the image alpha and shows the locked object
    /// instead of the unlocked one. Either way the counter is refreshed afterward.
    /// </summary>
    public void EnableObject(bool status, BoosterType boosterType)
    {
        this._locked = !status;
        this.buttonRef.GetComponent<Image>().color = ((!status) ? new Color(1f, 1f, 1f, 0.5f) : Color.white);
        this.locked.SetActive(!status);
        this.unlocked.SetActive(status);
        this.SetState(GameController.Instance.GetBoosterCount(boosterType), GameController.Instance.IsBoosterSelected(boosterType));
    }

    public void SetState(int count, bool active)
    {
        // Fetched again on each call, so counterIcon must have a TMP_Text child by the time this
        // runs; the badge may be hidden, so inactive children count.
        this.counterText = this.counterIcon.GetComponentInChildren<TMP_Text>(true);
        // A count of 3 shows "3" on the badge. A count of 0 or below clears the text, hides the
        // badge and shows the plus icon instead.
        if (count > 0)
        {
            this.counterText.text = count.ToString();
            this.counterIcon.SetActive(true);
            this.plusIcon.SetActive(false);
        }
        else
        {
            this.counterText.text = string.Empty;
            this.counterIcon.SetActive(false);
            this.plusIcon.SetActive(true);
        }
    }

    public GameObject root;

    public GameObject locked;

    public GameObject unlocked;

    public GameObject plusIcon;

    public GameObject counterIcon;

    public Button buttonRef;

    private TMP_Text counterText;

    protected bool _locked;
}
