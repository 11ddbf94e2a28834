using System.Collections;
using CharacterSystem;
using TMPro;
using UnityEngine;

/// <summary>
/// A speech bubble over a character: it shows the character's text, keeps a higher-priority text against a
/// lower one, and follows the character inside the borders' width.
/// </summary>
public class UIDialogueBubble : MonoBehaviour
{
    /// <summary>Seconds an animated hide lasts; the bubble stays active (and is not reused) until then.</summary>
    public float hideDuration = 0.3f;
    public TMP_Text textElement;
    public RectTransform elementRectTransform;
    [HideInInspector] public RectTransform bordersRectTransform;
    [HideInInspector] public RectTransform parentRectTransform;

    private int _priority;

    public BaseCharacter AttachedCharacter { get; private set; }

    /// <summary>
    /// A new bubble always shows; a shown one takes the text only at the same or a higher priority. A left
    /// placement mirrors the bubble so its tail points the other way.
    /// </summary>
    public void Show(BaseCharacter character, string text, int priority, BubblePlacement placement, bool isNew)
    {
        if (!isNew && priority < _priority)
        {
            return;
        }
        StopAllCoroutines();
        AttachedCharacter = character;
        _priority = priority;
        textElement.text = text;
        elementRectTransform.localScale = new Vector3(placement == BubblePlacement.Left ? -1f : 1f, 1f, 1f);
        gameObject.SetActive(true);
        Follow();
    }

    /// <summary>
    /// The character is let go at once; an animated hide turns the bubble off after hideDuration.
    /// </summary>
    public void Hide(bool immediately = true)
    {
        AttachedCharacter = null;
        if (immediately || !gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            return;
        }
        StartCoroutine(HideRoutine());
    }

    private IEnumerator HideRoutine()
    {
        yield return new WaitForSeconds(hideDuration);
        gameObject.SetActive(false);
    }

    private void LateUpdate()
    {
        if (AttachedCharacter)
        {
            Follow();
        }
    }

    private void Follow()
    {
        Vector3 local = parentRectTransform.InverseTransformPoint(AttachedCharacter.transform.position);
        float half = bordersRectTransform.sizeDelta.x / 2f;
        local.x = Mathf.Clamp(local.x, -half, half);
        transform.position = parentRectTransform.TransformPoint(local);
    }
}
