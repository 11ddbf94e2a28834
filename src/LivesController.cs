/*
 * Keeps a list of lives objects, at most one per exact type, plus one current lives object, and
 * routes heart queries and changes to them. Members without a type argument act on the current
 * object. Generic members look up the listed object of type T and fall back to a neutral value
 * (false, -1, 0 or null) when none is there. The non-generic members need OnGameReset or
 * SetCurrentLives to have set a current object first. The two Update methods fan out to every
 * listed object.
 */
using System;
using System.Collections.Generic;

public class LivesController : MonoSingleton<LivesController>, IGameUnit
{
	private BaseLives currentLives;

	private List<BaseLives> allLives = new List<BaseLives>();

	public LivesController()
	{
		return;
	}

	public void OnGameEvent(GameEventArgs args)
	{
		return;
	}

	public void OnGameReset()
	{
		this.allLives.Clear();
		this.currentLives = null;
		// The collection and the current lives are cleared first, so StandardLives is created again,
		// reloads its state from storage and becomes current.
		this.AddLivesToCollection<StandardLives>();
		this.SetCurrentLives<StandardLives>();
		return;
	}

	public void OnGameStart()
	{
		return;
	}

	private void Start()
	{
		return;
	}

	/// <summary>
	/// Forwards to the current lives object; with StandardLives current, a changed value is saved
	/// and active windows are notified.
	/// </summary>
	public bool IsInfiniteLives
	{
		get
		{
			return this.currentLives.IsInfiniteLivesActive;
		}
		set
		{
			if ((value != this.currentLives.IsInfiniteLivesActive))
			{
				this.currentLives.IsInfiniteLivesActive = value;
			}
			return;
		}
	}

	public bool IsInfiniteLivesActive<T>()
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives == null))
		{
			return false;
		}
		return lives.IsInfiniteLivesActive;
	}

	public void SetInfiniteLivesActive<T>(bool value)
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			lives.IsInfiniteLivesActive = value;
		}
		return;
	}

	/// <summary>
	/// Adds a fresh T only when no object of exactly that type is listed, so repeated calls keep a
	/// single instance. A StandardLives created here loads its state from storage in its
	/// constructor.
	/// </summary>
	public void AddLivesToCollection<T>()
		where T : BaseLives, new()
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives == null))
		{
			this.allLives.Add(Activator.CreateInstance<T>());
		}
		return;
	}

	public void RemoveLivesFromCollection<T>()
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			this.allLives.Remove(lives);
		}
		return;
	}

	/// <summary>
	/// Asking for the type that is already current returns early without saving; otherwise the
	/// outgoing object is saved before the swap. If T is not listed, a new instance becomes current
	/// without being added, so generic lookups and the Update fan-outs do not reach it.
	/// </summary>
	public void SetCurrentLives<T>()
		where T : BaseLives, new()
	{
		T lives;
		if ((this.currentLives != null))
		{
			if ((this.currentLives.GetType() == typeof(T)))
			{
				return;
			}
			this.currentLives.Save();
		}
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			this.currentLives = lives;
		}
		else
		{
			this.currentLives = Activator.CreateInstance<T>();
		}
		return;
	}

	/// <summary>
	/// Matches the exact runtime type, so a subclass of T is not returned. The loop stops at the
	/// first match and yields null when nothing matches.
	/// </summary>
	public T GetLivesFromCollection<T>()
		where T : BaseLives
	{
		T lives;
		Type lifeType;
		lives = null;
		lifeType = typeof(T);
		for (int i = 0; i < this.allLives.Count && lives == null; i++)
		{
			if ((lifeType == this.allLives[i].GetType()))
			{
				lives = (T)this.allLives[i];
			}
		}
		return lives;
	}

	public int GetLivesAmount()
	{
		return this.currentLives.LivesAmount;
	}

	public int GetLivesAmount<T>() where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			return lives.LivesAmount;
		}
		return -1;
	}

	/// <summary>
	/// Refreshes the infinite-lives state of every listed object first, so an expired period no
	/// longer protects hearts. Returns true whenever the current object has at least one life, but
	/// removes a life only while infinite lives are off. With zero lives it returns false.
	/// </summary>
	public bool TrySubstractHeart()
	{
		this.UpdateInfiniteLives();
		if ((this.currentLives.LivesAmount > 0))
		{
			if (!this.IsInfiniteLives)
			{
				this.currentLives.RemoveLife();
			}
			return true;
		}
		return false;
	}

	public bool TrySubstractHeart<T>() where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives == null))
		{
			return false;
		}
		this.UpdateInfiniteLives();
		if ((lives.LivesAmount > 0))
		{
			if (!this.IsInfiniteLivesActive<T>())
			{
				lives.RemoveLife();
			}
			return true;
		}
		return false;
	}

	public bool IsHeartsLimitReached()
	{
		return this.currentLives.IsLivesLimitReached;
	}

	public bool IsHeartsLimitReached<T>()
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives == null))
		{
			return false;
		}
		return lives.IsLivesLimitReached;
	}

	public int GetHeartRecoveryTimeLeft()
	{
		return this.currentLives.LivesRecoveryTimeLeft;
	}

	public int GetHeartRecoveryTimeLeft<T>()
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			return lives.LivesRecoveryTimeLeft;
		}
		return -1;
	}

	public int GetInfinityLivesTimeLeft()
	{
		return this.currentLives.InfiniteLivesTimeLeft;
	}

	/// <summary>
	/// Returns 0 here, unlike the -1 of the other generic time and amount getters, when T is not
	/// listed.
	/// </summary>
	public int GetInfinityLivesTimeLeft<T>() where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			return lives.InfiniteLivesTimeLeft;
		}
		return 0;
	}

	public void UpdateInfiniteLives()
	{
		this.allLives.ForEach(x => x.UpdateInfiniteLives());
		return;
	}

	public void UpdateHearts()
	{
		this.allLives.ForEach(x => x.UpdateLives());
		return;
	}

	public void RefillHearts<T>()
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			lives.RefillLives();
		}
		return;
	}

	/// <summary>
	/// The added amount is seconds times coef; for example, seconds 2 and coef 10 add 20.
	/// </summary>
	public void UseInfinityLives<T>(int seconds, int coef = Constants.SEC_IN_HOUR)
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			lives.AddInfiniteLives((seconds * coef));
		}
		return;
	}

	public void AddHearts<T>(int addValue) where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			lives.AddLives(addValue);
		}
		return;
	}

	public void OpenMoveLivesPopup(Action<PopupCallbackParameters> onClose = null, params object[] param)
	{
		this.currentLives.OpenMoveLivesPopup(onClose, param);
		return;
	}

	public void OpenMoveLivesPopup<T>(Action<PopupCallbackParameters> onClose = null, params object[] param)
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			lives.OpenMoveLivesPopup(onClose, param);
		}
		return;
	}

	public void OpenMoveLivesPopupInQueue(Action<PopupCallbackParameters> onClose = null, params object[] param)
	{
		this.currentLives.OpenMoveLivesPopupInQueue(onClose, param);
		return;
	}

	public void OpenMoveLivesPopupInQueue<T>(Action<PopupCallbackParameters> onClose = null, params object[] param)
		where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			lives.OpenMoveLivesPopupInQueue(onClose, param);
		}
		return;
	}

	public BaseDialog GetMoreLivesPopup()
	{
		return this.currentLives.GetMoreLivesPopup();
	}

	/// <summary>
	/// Returns null when T2 is not listed, or when its dialog is not a T1, since the as cast yields
	/// null on a mismatch.
	/// </summary>
	public T1 GetMoreLivesPopup<T1, T2>()
		where T1 : BaseDialog
		where T2 : BaseLives
	{
		T2 lives;
		lives = this.GetLivesFromCollection<T2>();
		if ((lives != null))
		{
			return lives.GetMoreLivesPopup() as T1;
		}
		return null;
	}

	public UnityEngine.Sprite GetLoseLifeSprite()
	{
		return this.currentLives.GetLoseLifeSprite();
	}

	public UnityEngine.Sprite GetLoseLifeSprite<T>() where T : BaseLives
	{
		T lives;
		lives = this.GetLivesFromCollection<T>();
		if ((lives != null))
		{
			return lives.GetLoseLifeSprite();
		}
		return null;
	}
}
