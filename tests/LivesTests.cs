/*
 * Tests LivesController on top of the saved progress. Start boots the game, shows that reading the
 * lives amount throws until OnGameReset, and then resets the controller. The tests take away, add,
 * refill and time hearts, moving the clock with DateTimeUtils.Shift. Each timed test sets Shift
 * back to 0 in a finally block, so later tests see real time. Other tests cover lives reloaded
 * after a reboot, the more-lives dialog, the lose-life sprite and the LivesSource product.
 */
using System;
using Assets.Scripts.Core;
using Products;
using UnityEngine;
using Xunit;

public class LivesTests
{
    /// <summary>
    /// Counts HeartsUpdated UI events. The test opens it so it receives them, and the count shows
    /// whether a change to the hearts notified the UI.
    /// </summary>
    private class HeartsListener : BaseDialog
    {
        public int notices;

        public override void ReceiveUIEvents(UIEventsArgs args)
        {
            if (args.eventType == UIEventType.HeartsUpdated) notices++;
        }
    }

    private static ProgressData Progress => StorageController.Instance.Progress;

    /// <summary>The running game (no frames run after, so GameController's own hearts code stays still), then the controller reset.</summary>
    private static LivesController Start()
    {
        TestGame.Start();
        LivesController lives = LivesController.Instance;
        // Until OnGameReset runs, asking for the amount throws NullReferenceException.
        Assert.Throws<NullReferenceException>(() => lives.GetLivesAmount());
        lives.OnGameReset();
        return lives;
    }

    [Fact]
    public void AddLivesCapsAndSkipsSavesAndNoticesWhenNothingIsAdded()
    {
        LivesController lives = Start();
        HeartsListener listener = new GameObject("Listener").AddComponent<HeartsListener>();
        listener.Open();
        // Two removals from a full five leave three.
        lives.TrySubstractHeart();
        lives.TrySubstractHeart();
        Assert.Equal(3, Progress.Hearts);
        // With the saves key deleted, each step shows whether it saved: adding zero writes
        // nothing, while adding four does.
        PlayerPrefs.DeleteKey("saves");
        listener.notices = 0;

        lives.AddHearts<StandardLives>(0);
        Assert.False(PlayerPrefs.HasKey("saves"));
        // 3 + 4 = 7 is capped at 5. The change saves and sends a single notice.
        lives.AddHearts<StandardLives>(4);
        Assert.Equal(5, lives.GetLivesAmount());
        Assert.Equal(5, Progress.Hearts);
        Assert.True(PlayerPrefs.HasKey("saves"));
        Assert.Equal(1, listener.notices);

        PlayerPrefs.DeleteKey("saves");
        // At the cap, adding one changes nothing, so there is no save and no further notice.
        lives.AddHearts<StandardLives>(1);
        Assert.False(PlayerPrefs.HasKey("saves"));
        Assert.Equal(1, listener.notices);
        Assert.True(lives.IsHeartsLimitReached());
    }

    [Fact]
    public void LostLivesComeBackOnePerRecoveryTimeCatchingUpAndTheWaitIsClamped()
    {
        LivesController lives = Start();
        try
        {
            // Four removals from five leave one. UpdateHearts then starts waiting, with the full
            // 1800 s to go.
            for (int i = 0; i < 4; i++) lives.TrySubstractHeart();
            Assert.Equal(1, lives.GetLivesAmount());
            lives.UpdateHearts();
            Assert.True(Progress.WaitingForNextHeart);
            // The range allows for one second passing between starting the wait and reading it.
            Assert.InRange(lives.GetHeartRecoveryTimeLeft(), 1799, 1800);

            // Due 4000 s ago with a 1800 s recovery: three lives, the next due 1400 s on.
            DateTimeUtils.Shift = 5800;
            // The first life comes when due, and 4000 s allows two more at 1800 s each. That gives
            // 1 + 3 = 4 lives, with the next due at 5400 − 4000 = 1400 s.
            lives.UpdateHearts();
            Assert.Equal(4, lives.GetLivesAmount());
            Assert.InRange(lives.GetHeartRecoveryTimeLeft(), 1399, 1400);

            // A due time 100000 s ahead is clamped by the update to 43200 s.
            Progress.NextHeartRecoveryTime = DateTimeUtils.GetCurrentTime() + 100000;
            lives.UpdateHearts();
            Assert.InRange(lives.GetHeartRecoveryTimeLeft<StandardLives>(), 43199, 43200);

            // A refill sets five hearts, and the next update stops waiting for a heart.
            lives.RefillHearts<StandardLives>();
            Assert.Equal(5, Progress.Hearts);
            lives.UpdateHearts();
            Assert.False(Progress.WaitingForNextHeart);
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void UnlimitedLivesFillHeartsAddUpSpareHeartsAndEndWhenTimeRunsOut()
    {
        LivesController lives = Start();
        try
        {
            lives.TrySubstractHeart();
            // Unlimited lives fill the hearts, so 4 becomes 5.
            lives.UseInfinityLives<StandardLives>(1);
            Assert.Equal(5, lives.GetLivesAmount());
            Assert.True(lives.IsInfiniteLives);
            // A second use adds to the time already left: 2 × 3600 = 7200 s.
            lives.UseInfinityLives<StandardLives>(1);
            Assert.Equal(7200, lives.GetInfinityLivesTimeLeft());

            // While lives are unlimited, taking a heart succeeds but the amount stays at five.
            Assert.True(lives.TrySubstractHeart());
            Assert.Equal(5, lives.GetLivesAmount());

            // One second past the 7200 s, the next update ends unlimited lives, and taking a heart
            // lowers the amount again.
            DateTimeUtils.Shift = 7201;
            lives.UpdateInfiniteLives();
            Assert.False(lives.IsInfiniteLives);
            Assert.Equal(0, lives.GetInfinityLivesTimeLeft());
            Assert.True(lives.TrySubstractHeart());
            Assert.Equal(4, lives.GetLivesAmount());
        }
        finally
        {
            DateTimeUtils.Shift = 0;
        }
    }

    [Fact]
    public void ANewStandardLivesLoadsTheSavedHeartsAndUnlimitedTime()
    {
        LivesController lives = Start();
        lives.UseInfinityLives<StandardLives>(1);
        // Removing a life through the StandardLives object itself. After Boot, the new controller
        // reads 4 hearts and the saved end time, and the range allows for the time the reboot
        // takes.
        lives.GetLivesFromCollection<StandardLives>().RemoveLife();

        TestGame.Boot();
        lives = LivesController.Instance;
        lives.OnGameReset();
        Assert.Equal(4, lives.GetLivesAmount());
        lives.UpdateInfiniteLives();
        Assert.True(lives.IsInfiniteLives);
        Assert.InRange(lives.GetInfinityLivesTimeLeft(), 3590, 3600);
    }

    [Fact]
    public void ASecondResetMakesTheReloadedStandardLivesCurrent()
    {
        LivesController lives = Start();
        // After a second reset, the typed removal and the untyped amount both act on the same
        // reloaded StandardLives, so the removal shows as 4.
        lives.OnGameReset();
        lives.TrySubstractHeart<StandardLives>();
        Assert.Equal(4, lives.GetLivesAmount());
    }

    [Fact]
    public void MoreLivesDialogOpensAtOnceOrInQueueAndTheLoseLifeSpriteComesFromTheArt()
    {
        LivesController lives = Start();
        lives.OpenMoveLivesPopup();
        // Opening at once makes the StandardLives dialog current, and the untyped getter returns
        // the same instance.
        MoreLivesDialog dialog = lives.GetMoreLivesPopup<MoreLivesDialog, StandardLives>();
        Assert.True(dialog.IsOpened);
        Assert.Same(dialog, lives.GetMoreLivesPopup());

        // Queued while the dialog is already open, the popup opens again once the first one has
        // closed.
        lives.OpenMoveLivesPopupInQueue();
        dialog.CloseImmideatly();
        Assert.True(lives.GetMoreLivesPopup().IsOpened);

        Assert.Equal("StandardLivesLoseLife", lives.GetLoseLifeSprite().name);
        // Changing the id of the art database's first sprite entry leaves the StandardLives lookup
        // with nothing to find.
        AssetBundlesLoader.Instance.GetSettingsAsset<LivesArtDatabase>("settings", null, "LivesArtDatabase", "asset").livesSprites[0].id = "Other";
        Assert.Null(lives.GetLoseLifeSprite<StandardLives>());
    }

    [Fact]
    public void LivesSourceGrantsHeartsAndAtTheCapRefusesAndOpensLivesFullDialog()
    {
        LivesController lives = Start();
        LivesSource source = ScriptableObject.CreateInstance<LivesSource>();
        // At full hearts, the source refuses and opens LivesFullDialog as a side effect.
        Assert.False(source.CanBeDone());
        Assert.True(ManagerLocator.Get<IDialogManager>().GetDialog<BaseDialog>("LivesFullDialog").IsOpened);

        lives.TrySubstractHeart();
        lives.TrySubstractHeart();
        Assert.True(source.CanBeDone());
        // With three hearts the source can act, and DoAction(1) adds one, giving 4.
        source.DoAction(1);
        Assert.Equal(4, source.GetProductBalance());
    }
}
