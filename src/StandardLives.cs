/*
 * Hearts for the standard mode. The heart count and the infinite-lives duration and end time live
 * in fields, and Save and Load copy them to and from stored progress. Recovery timing lives
 * directly in stored progress: UpdateLives starts a wait when below the limit, grants one heart
 * per elapsed interval and ends the wait at the limit. Each change to hearts or to the infinite
 * flag saves progress and sends active windows a HeartsUpdated event with the current count. The
 * constructor loads, so every new instance starts from stored state.
 */
using System;
using UnityEngine;

public class StandardLives : BaseLives
{
	private const string ANALYTICS_NAME = "Lives";

	private const string artId = "StandardLives";

	public StandardLives()
	{
		this.Load();
		return;
	}

	public override int LivesAmount
	{
		get
		{
			return this.lives;
		}
	}

	/// <summary>
	/// Negative once the stored recovery time has passed and UpdateLives has not yet run.
	/// </summary>
	public override int LivesRecoveryTimeLeft
	{
		get
		{
			return MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.NextHeartRecoveryTime - DateTimeUtils.GetCurrentTime();
		}
	}

	public override int LivesRecoveryTime
	{
		get
		{
			return ResourceManager.GetGameSettings().heartRecoveryTime;
		}
	}

	public override int MaxLivesLimit
	{
		get
		{
			return ResourceManager.GetGameSettings().maxHearts;
		}
	}

	public override string AnalyticsName
	{
		get
		{
			return ANALYTICS_NAME;
		}
	}

	public override bool IsLivesLimitReached
	{
		get
		{
			return (this.lives >= this.MaxLivesLimit);
		}
	}

	public override bool IsInfiniteLivesActive
	{
		get
		{
			return base.IsInfiniteLivesActive;
		}
		// Saves and notifies only on a real change, so repeated UpdateInfiniteLives calls with an
		// unchanged state send nothing.
		set
		{
			if ((value != this.IsInfiniteLivesActive))
			{
				this.isInfiniteLivesActive = value;
				this.Save();
				UIMainController instance;
				UIEventsValueChangedArgs uIEventsValueChangedArgs;
				instance = UIMainController.Instance;
				uIEventsValueChangedArgs = new UIEventsValueChangedArgs();
				uIEventsValueChangedArgs.eventType = UIEventType.HeartsUpdated;
				uIEventsValueChangedArgs.NewValue = this.lives;
				instance.NotifyActiveWindows(uIEventsValueChangedArgs);
			}
			return;
		}
	}

	/// <summary>
	/// When stored hearts plus value would exceed the limit, value shrinks to the room left. For
	/// example, limit 5, 3 hearts and value 4 give value 2 and end with 5 hearts. A value below 1,
	/// as at the limit, changes nothing. Ads are updated only when GameController has an ads
	/// object.
	/// </summary>
	public override void AddLives(int value)
	{
		UIMainController uIMainController;
		UIEventsValueChangedArgs uIEventsValueChangedArgs;
		if (((MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.Hearts + value) > this.MaxLivesLimit))
		{
			value = (this.MaxLivesLimit - this.lives);
		}
		if ((value < 1))
		{
			return;
		}
		this.lives += value;
		this.Save();
		uIMainController = UIMainController.Instance;
		uIEventsValueChangedArgs = new UIEventsValueChangedArgs();
		uIEventsValueChangedArgs.eventType = UIEventType.HeartsUpdated;
		uIEventsValueChangedArgs.NewValue = this.lives;
		uIMainController.NotifyActiveWindows(uIEventsValueChangedArgs);
		if ((MonoSingleton<GameController>.Instance.Ads != null))
		{
			MonoSingleton<GameController>.Instance.Ads.UpdateAds();
		}
		return;
	}

	public override void RemoveLife()
	{
		UIMainController uIMainController;
		UIEventsValueChangedArgs uIEventsValueChangedArgs;
		if ((this.lives <= 0))
		{
			return;
		}
		this.lives -= 1;
		this.Save();
		uIMainController = UIMainController.Instance;
		uIEventsValueChangedArgs = new UIEventsValueChangedArgs();
		uIEventsValueChangedArgs.eventType = UIEventType.HeartsUpdated;
		uIEventsValueChangedArgs.NewValue = this.lives;
		uIMainController.NotifyActiveWindows(uIEventsValueChangedArgs);
		return;
	}

	/// <summary>
	/// Adds exactly the missing count, so the AddLives clamp does not trigger.
	/// </summary>
	public override void RefillLives()
	{
		int missingLives;
		if ((this.lives >= this.MaxLivesLimit))
		{
			return;
		}
		missingLives = (this.MaxLivesLimit - this.lives);
		this.AddLives(missingLives);
		return;
	}

	/// <summary>
	/// The next recovery time is first capped by ClampLivesTime. Once it has passed, one heart is
	/// added; unless the limit is then reached, the time moves one interval ahead and the method
	/// recurses to catch up. For example, with interval 1800 and a time 4000 before now, hearts
	/// come for the times now-4000, now-2200 and now-400, which leaves now+1400. Reaching the limit
	/// ends the wait, and outside a wait a count below the limit starts one.
	/// </summary>
	public override void UpdateLives()
	{
		if (MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.WaitingForNextHeart)
		{
			this.ClampLivesTime();
			if ((MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.NextHeartRecoveryTime < DateTimeUtils.GetCurrentTime()))
			{
				this.AddLives(1);
				if (!this.IsLivesLimitReached)
				{
					MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.NextHeartRecoveryTime += this.LivesRecoveryTime;
					this.UpdateLives();
				}
			}
			if (this.IsLivesLimitReached)
			{
				MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.WaitingForNextHeart = false;
			}
		}
		else if (!this.IsLivesLimitReached)
		{
			MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.WaitingForNextHeart = true;
			MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.NextHeartRecoveryTime = (DateTimeUtils.GetCurrentTime() + this.LivesRecoveryTime);
		}
		return;
	}

	/// <summary>
	/// Sets hearts to the maximum and extends the duration by value, kept at 0 or above, and the
	/// end time is recomputed from now. Save runs again here because the flag setter saves only
	/// when the flag changes.
	/// </summary>
	public override void AddInfiniteLives(int value)
	{
		this.lives = ResourceManager.GetGameSettings().maxHearts;
		this.infiniteLivesLeftDuration += value;
		this.infiniteLivesLeftDuration = Mathf.Clamp(this.infiniteLivesLeftDuration, 0, int.MaxValue);
		this.infiniteLivesLeftFinishTime = (this.infiniteLivesLeftDuration + DateTimeUtils.GetCurrentTime());
		this.IsInfiniteLivesActive = true;
		this.Save();
		return;
	}

	/// <summary>
	/// The remaining duration is derived from the stored end time, so it shrinks with elapsed time
	/// between calls. The flag turns off once it reaches 0.
	/// </summary>
	public override void UpdateInfiniteLives()
	{
		this.infiniteLivesLeftDuration = (this.infiniteLivesLeftFinishTime - DateTimeUtils.GetCurrentTime());
		if ((this.InfiniteLivesTimeLeft <= 0))
		{
			this.infiniteLivesLeftDuration = 0;
		}
		this.IsInfiniteLivesActive = (this.infiniteLivesLeftDuration > 0);
		return;
	}

	public override void Save()
	{
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.InfLeftDuration = this.infiniteLivesLeftDuration;
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.InfEndTime = this.infiniteLivesLeftFinishTime;
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.Hearts = this.lives;
		MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.SaveAll(false);
		return;
	}

	public override void Load()
	{
		this.infiniteLivesLeftDuration = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.InfLeftDuration;
		this.lives = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.Hearts;
		this.infiniteLivesLeftFinishTime = MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.InfEndTime;
		return;
	}

	/// <summary>
	/// Caps the stored next recovery time at 43200 past the current time.
	/// </summary>
	private void ClampLivesTime()
	{
		if ((MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.NextHeartRecoveryTime > (DateTimeUtils.GetCurrentTime() + 43200)))
		{
			MonoSingleton<Assets.Scripts.Core.StorageController>.Instance.Progress.NextHeartRecoveryTime = (DateTimeUtils.GetCurrentTime() + 43200);
		}
		return;
	}

	public override void OpenMoveLivesPopup(Action<PopupCallbackParameters> onClose = null, params object[] param)
	{
		ManagerLocator.Get<IDialogManager>().Open<MoreLivesDialog>("MoreLivesDialog", null, new object[0]);
		return;
	}

	public override void OpenMoveLivesPopupInQueue(Action<PopupCallbackParameters> onClose = null, params object[] param)
	{
		ManagerLocator.Get<IDialogManager>().OpenInQueue<MoreLivesDialog>("MoreLivesDialog", null, new object[0]);
		return;
	}

	public override BaseDialog GetMoreLivesPopup()
	{
		MoreLivesDialog moreLivesDialog;
		moreLivesDialog = ManagerLocator.Get<IDialogManager>().GetDialog<MoreLivesDialog>("MoreLivesDialog");
		if ((moreLivesDialog != null))
		{
			return moreLivesDialog;
		}
		return null;
	}

	/// <summary>
	/// Returns null when the LivesArtDatabase settings asset cannot be loaded or holds no lose-life
	/// sprite for this class's art id.
	/// </summary>
	public override UnityEngine.Sprite GetLoseLifeSprite()
	{
		LivesArtDatabase settingsAsset;
		UnityEngine.Sprite sprite;
		settingsAsset = MonoSingleton<AssetBundlesLoader>.Instance.GetSettingsAsset<LivesArtDatabase>("settings", null, "LivesArtDatabase", "asset");
		if ((settingsAsset != null))
		{
			sprite = settingsAsset.GetLoseLifeSprite(artId);
			if ((sprite != null))
			{
				return sprite;
			}
		}
		return null;
	}
}
