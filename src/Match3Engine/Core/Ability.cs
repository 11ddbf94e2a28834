/*
 * Base for abilities that sit inside a parent element and have no position of their own.
 * Coordinates and slot lookup come from the parent, and the child API is stubbed out as a leaf.
 * Interaction, clearing and a hammer hit all end in DestroyAbility.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using Core.InputModule.GameHandlers;

namespace Match3Engine.Core
{
	public abstract class Ability : Element, IInteractable
	{
		[SerializeField]
		public ArtRootVerticalGroup artRoot;
		[Header("Ability Properties")]
		[SerializeField]
		private SpriteRenderer _highLightSp;

		//Element properties

		public override int X
		{
			get
			{
				// A detached ability reports -1 for both coordinates.
				return Parent != null ? Parent.X : -1;
			}
		}

		public override int Y
		{
			get
			{
				return Parent != null ? Parent.Y : -1;
			}
		}

		public Slot GetSlot()
		{
			Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
			// Returns null when detached, so callers need a null check before using the slot.
			if (Parent != null)
			{
				return field.GetSlot(X, Y);
			}

			return null;
		}

		public bool PlayAnimation(string animName, bool queued = false, bool checkForPlaying = true)
		{
			// With checkForPlaying, any running clip is stopped first. A queued call always
			// returns false, because PlayQueued's result is not passed back.
			if (checkForPlaying && _animation.isPlaying)
			{
				_animation.Stop();
			}

			if (!queued)
			{
				return _animation.Play(animName);
			}

			_animation.PlayQueued(animName);
			return false;
		}

		public void StopAbilityAnimation(string animName = null)
		{
			_animation.Stop();
			if (!string.IsNullOrEmpty(animName) && _animation[animName])
			{
				// Jumping the named clip to its last frame and sampling leaves the art posed at
				// the clip's end, not wherever Stop left it.
				_animation[animName].time = _animation[animName].length;
				_animation.Sample();
			}
		}

		//Element abstract methods

		public override Element Parent { get; set; }

		public override void OnHighlight(float duration, float delay = 0, float fadePower = 0.7f)
		{
			// The highlight shows at once; the duration, delay and fadePower arguments are not
			// used.
			_highLightSp.DOFade(1, 0f);
		}
		public override void OnUnHighlight(float duration, float delay = 0)
		{
			_highLightSp.DOFade(0, 0.5f).SetDelay(0.2f);
		}

		public override void Insert(Element element, int index = 0) { }

		public override void Remove(Element element) { }

		public override Element GetChild(bool last = false)
		{
			return null;
		}

		public override T GetChild<T>(bool last = false)
		{
			return null;
		}

		public override List<Element> GetChilds()
		{
			return null;
		}

		public override void OnUpdate(float deltaTime) { }

		public virtual bool OnInteract()
		{
			MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", transform.position);
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);
			DestroyAbility();
			return true;
		}

		public virtual void DestroyAbility()
		{
			// Requires a parent, because the ability is removed from it before its game object is
			// destroyed.
			Parent.Remove(this);
			Destroy(gameObject);
		}

		public override bool OnClear()
		{
			MechSet.PlayEffect<ParticleEffectBase>("CrushEffect", transform.position);
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);

			DestroyAbility();
			return true;
		}

		public virtual bool OnDefaultClick(Slot selected)
		{
			return true;
		}

		public virtual void OnHammerClick(HammerHandlerVisitor visitor)
		{
			visitor.ApplyHammer(this, OnInteract);
		}

		public virtual bool OnSwapBoosterSwap(Side swapSide)
		{
			return true;
		}
	}
}
