using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Friends' gifts and requests received from the game server for the inbox.
/// </summary>
public class MessagesManager : SimpleMonoSingleton<MessagesManager>
{
    public const string NotificationKey = "Messages";

    /// <summary>Seconds the reward animation of an accepted gift lasts.</summary>
    public const float REWARD_ANIMATION_TIME = 1f;

    public List<InboxMessage> Messages { get; } = new List<InboxMessage>();

    /// <summary>
    /// Starts a new session of the inbox: earlier messages are dropped until the server sends
    /// them again (the server stand-in is offline, so none come).
    /// </summary>
    public void Init()
    {
        Messages.Clear();
    }

    /// <summary>
    /// Puts the number of waiting messages on the inbox icon's badge.
    /// </summary>
    public void UpdateMessagesCount(int count)
    {
        GameController.Instance.UINotifications.SetCount(NotificationKey, count);
    }

    /// <summary>
    /// Plays the reward animation of the product (no art here: it only takes its time), then calls onDone.
    /// </summary>
    public void ShowAnimtion(Products.Product product, Action onDone)
    {
        StartCoroutine(AnimationRoutine(onDone));
    }

    private IEnumerator AnimationRoutine(Action onDone)
    {
        yield return new WaitForSeconds(REWARD_ANIMATION_TIME);
        onDone();
    }
}
