/*
 * Holds the player's overall progress counters and flags: hearts, coins, stars, level streaks,
 * prompt attempt counts, social flags and time values. Unlike most save types shown, it carries no
 * key attributes and is marked only [Serializable], so its public fields themselves are the saved
 * members.
 */
using System;
using GameDevWare.Serialization;
using UnityEngine;

[Serializable]
public class ProgressBlock
{
    public int Hearts;
    public int Coins;
    public int Stars;
    public int Match3Level;
    public bool Match3LevelStarted;

    public bool WaitingForNextHeart;
    public int NextHeartRecoveryTime;

    public int SaveTime;

    public int WinningStreak;
    public int LosingStreak;

    public bool UsedMesseges;

    public int InviteFriendsAttemts;
    public int LastLevelWithInviteFriends;
    
    public int LastLevelWithFacebookReminder;
    public int FacebookReminderAttemtsCount;
    public int LevelsRow;

    public int LastLevelCompleted;

    public bool EverFbLogin;
    public bool EverClickRateUs;
    public bool EverClickFollowUs;
    public bool InviteeChecked;
    public bool FbRewardReceived;
    
    public int FollowUsAttempts;
    public int RateUsAttempts;

    public int LastLevelWithFollowUs;
    public int LastLevelWithRateUs;

    public int CreateTime;

    public int PlayDuration;
    public int SignInCount;
    public int AdsViews;
    public int M3Reached;
    public int Retention;
    public int Invites;
    public string InviterSocialId;
}
