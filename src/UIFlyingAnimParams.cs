using System;
using UnityEngine;

/// <summary>
/// One reward flight for RewardAnimController: totalRewardCount elements (at least one) made from
/// spawnPrefab fly from startPoint to endPoint. onElementFlyingStarted gets the count still to
/// start, onElementFlyingFinished the count arrived, onFlyingFinished runs once all have arrived.
/// </summary>
public class UIFlyingAnimParams
{
    public Vector3 startPoint;
    public Vector3 endPoint;
    public int totalRewardCount;
    public FlyingElementAnimType flyingAnimType;
    public RewardAnimSetting flyingSettings;
    public GameObject spawnPrefab;
    public Action<int> onElementFlyingStarted;
    public Action<int> onElementFlyingFinished;
    public Action onFlyingFinished;
}
