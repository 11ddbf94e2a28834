using System.Collections;
using UnityEngine;

/// <summary>
/// Tints a location's sprites to its shadow colour, or back to white, over a duration. It
/// registers itself with the location controller when it appears in the scene.
/// </summary>
public class LocationShadows : MonoBehaviour
{
    public string locationName;

    public Color shadowColor = new Color(0.5f, 0.5f, 0.5f);

    public float duration = 0.5f;

    private SpriteRenderer[] _sprites = new SpriteRenderer[0];

    private void Awake()
    {
        if (GameController.HasInstance && GameController.Instance.Locations != null)
        {
            GameController.Instance.Locations.AddLocationShadow(this);
        }
    }

    /// <summary>
    /// Collects the sprites under this object, inactive ones included.
    /// </summary>
    public void Init()
    {
        _sprites = GetComponentsInChildren<SpriteRenderer>(true);
    }

    public void ChangeSpritesColorInTime()
    {
        FadeTo(shadowColor);
    }

    public void RestoreToWhiteInTime()
    {
        FadeTo(Color.white);
    }

    private void FadeTo(Color target)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(target));
    }

    private IEnumerator Fade(Color target)
    {
        Color[] from = new Color[_sprites.Length];
        for (int i = 0; i < _sprites.Length; i++)
        {
            from[i] = _sprites[i].color;
        }
        for (float t = 0f; ; t += Time.deltaTime)
        {
            float k = duration > 0f ? Mathf.Clamp01(t / duration) : 1f;
            for (int i = 0; i < _sprites.Length; i++)
            {
                if (_sprites[i] != null)
                {
                    Color a = from[i];
                    _sprites[i].color = new Color(Mathf.Lerp(a.r, target.r, k), Mathf.Lerp(a.g, target.g, k), Mathf.Lerp(a.b, target.b, k), Mathf.Lerp(a.a, target.a, k));
                }
            }
            if (k >= 1f)
            {
                yield break;
            }
            yield return null;
        }
    }
}
