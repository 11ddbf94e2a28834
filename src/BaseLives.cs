/*
 * Base for a lives system: it holds the life count and the infinite-lives timing and state, leaves
 * counting, recovery, popups and persistence to subclasses, and gives the infinite-lives members
 * plain defaults that subclasses may override.
 */
using UnityEngine;

public abstract class BaseLives
{
	protected int lives;

	/// <summary>
	/// Remaining infinite-lives duration, returned as is by InfiniteLivesTimeLeft unless a subclass
	/// overrides it.
	/// </summary>
	protected int infiniteLivesLeftDuration;

	/// <summary>
	/// Finish time of infinite lives, returned by InfiniteLivesFinishTime.
	/// </summary>
	protected int infiniteLivesLeftFinishTime;

	protected bool isInfiniteLivesActive;

	public abstract int LivesAmount { get; }

	public abstract int LivesRecoveryTimeLeft { get; }

	public abstract int LivesRecoveryTime { get; }

	public abstract int MaxLivesLimit { get; }

	public abstract string AnalyticsName { get; }

	public abstract bool IsLivesLimitReached { get; }

	public virtual int InfiniteLivesFinishTime
	{
		get
		{
			return infiniteLivesLeftFinishTime;
		}
	}

	public virtual int InfiniteLivesTimeLeft
	{
		get
		{
			return infiniteLivesLeftDuration;
		}
	}

	/// <summary>
	/// An empty name by default; subclasses with infinite lives can override it.
	/// </summary>
	public virtual string InfinityAnalyticsName
	{
		get
		{
			return string.Empty;
		}
	}

	public virtual bool IsInfiniteLivesActive
	{
		get
		{
			return isInfiniteLivesActive;
		}
		set
		{
			isInfiniteLivesActive = value;
		}
	}

	public abstract void AddLives(int value);

	/// <summary>
	/// Does nothing here, so calling it on a subclass that does not override it has no effect.
	/// </summary>
	public virtual void OpenMoveLivesPopupInQueue(System.Action<PopupCallbackParameters> onClose = null, params object[] param)
	{
	}

	/// <summary>
	/// A no-op default; only overriding subclasses grant infinite lives.
	/// </summary>
	public virtual void AddInfiniteLives(int value)
	{
	}

	public abstract void RemoveLife();

	public abstract void RefillLives();

	public abstract void UpdateLives();

	/// <summary>
	/// A no-op default; infinite-lives timing only updates in subclasses that override it.
	/// </summary>
	public virtual void UpdateInfiniteLives()
	{
	}

	public abstract BaseDialog GetMoreLivesPopup();

	public abstract Sprite GetLoseLifeSprite();

	public abstract void OpenMoveLivesPopup(System.Action<PopupCallbackParameters> onClose = null, params object[] param);

	public abstract void Save();

	public abstract void Load();
}
