using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flies reward elements over the UI (to the hearts counter, "+N" texts); one flight at a time can be
/// killed.
/// </summary>
public class RewardAnimController : MonoSingleton<RewardAnimController>
{
    /// <summary>
    /// Where hearts fly to: the hearts counter of the game screen.
    /// </summary>
    public RectTransform HeartsEndRect;

    private readonly List<GameObject> _flying = new List<GameObject>();

    protected override void Init()
    {
        base.Init();
        HeartsEndRect = UIMainController.Instance.MainUIDialog.heartsText.GetComponent<RectTransform>();
    }

    public void PlayRewardAnimation(UIFlyingAnimParams args)
    {
        StartCoroutine(Play(args, args.flyingSettings ?? new RewardAnimSetting()));
    }

    /// <summary>
    /// Stops every flight and removes its elements; their callbacks do not run.
    /// </summary>
    public void KillRewardAnimation()
    {
        StopAllCoroutines();
        _flying.ForEach(Destroy);
        _flying.Clear();
    }

    private IEnumerator Play(UIFlyingAnimParams args, RewardAnimSetting settings)
    {
        int count = Mathf.Max(1, args.totalRewardCount);
        int arrived = 0;
        for (int i = 0; i < count; i++)
        {
            StartCoroutine(Fly(args, settings.duration, () =>
            {
                arrived++;
                args.onElementFlyingFinished?.Invoke(arrived);
            }));
            args.onElementFlyingStarted?.Invoke(count - i - 1);
            yield return new WaitForSeconds(settings.delay);
        }
        while (arrived < count)
        {
            yield return null;
        }
        args.onFlyingFinished?.Invoke();
    }

    /// <summary>
    /// A curve bends up through a point above the middle of the way; a points text goes straight.
    /// </summary>
    private IEnumerator Fly(UIFlyingAnimParams args, float duration, System.Action onArrived)
    {
        GameObject element = Instantiate(args.spawnPrefab, transform);
        _flying.Add(element);
        Vector3 control = (args.startPoint + args.endPoint) * 0.5f;
        if (args.flyingAnimType == FlyingElementAnimType.BezierCurve)
        {
            control += new Vector3(0, Vector3.Distance(args.startPoint, args.endPoint) * 0.5f, 0);
        }
        for (float t = 0; t < 1; t += Time.deltaTime / Mathf.Max(duration, 0.001f))
        {
            element.transform.position = args.startPoint * ((1 - t) * (1 - t)) + control * (2 * (1 - t) * t) + args.endPoint * (t * t);
            yield return null;
        }
        _flying.Remove(element);
        Destroy(element);
        onArrived();
    }
}
