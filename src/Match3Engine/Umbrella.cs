/*
 * A coloured chip with a level that drops by one per explosion, match, same-colour nearby match or
 * hammer hit; a clear crushes it at any level. Above zero it plays a rotation and switches to its
 * open sprite; at zero it is collected and destroyed. _isChangingLevel blocks further hits while
 * the rotation runs. The chip stays in the field's item cache from Awake until it is destroyed.
 */
using System.Collections;
using Core.InputModule.GameHandlers;
using Match3Engine.Core;
using UnityEngine;

namespace Match3Engine
{
	public class Umbrella : Chip
	{
		[Space(10)] [SerializeField] private SpriteCollection _spriteCollection;
		[SerializeField] private string _umbrellaTapOpened;
		[SerializeField] private string _umbrellaTapClosed;

		private int _level;
		private int _colorId;
		private SpriteRenderer _sp1;
		private SpriteRenderer _sp2;
		private bool _isChangingLevel;

		public void Initialize(int power, int colorId)
		{
			_id = colorId;
			_colorId = colorId;
			// Colour id 10 uses sprite index 6, while _id keeps the raw value for matching.
			if (_colorId == 10)
			{
				_colorId = 6;
			}

			_level = power;
			SetSprites(power);
		}

		protected override void Awake()
		{
			base.Awake();
			var match3Field = GameManager.Match3Module.FieldManager.Match3Field;
			match3Field.CacheItem(this);
		}

		protected override void DestroyChip()
		{
			var match3Field = GameManager.Match3Module.FieldManager.Match3Field;
			if (match3Field != null)
			{
				match3Field.RemoveCachedItem(this);
			}

			base.DestroyChip();
		}

		public override bool OnExplode()
		{
			DoInteraction();
			return true;
		}

		public override bool OnMatch()
		{
			DoInteraction();
			return false;
		}

		public override bool OnMatchNear(int nearId)
		{
			if (nearId != Id)
			{
				return false;
			}

			DoInteraction();
			return true;
		}

		public void DoInteraction()
		{
			if (_isChangingLevel)
			{
				return;
			}

			_isChangingLevel = true;
			// Example: an umbrella at level 2 opens on the first hit and is crushed on the second.
			ChangeLevel(_level - 1);
		}

		private void SetSprites(int power)
		{
			var renders = artRootComponent.GetRenders();
			StopAnimation();
			// The first renderer gets the closed sprite and the second the open one.
			_sp1 = renders[0].GetComponent<SpriteRenderer>();
			_sp2 = renders[1].GetComponent<SpriteRenderer>();
			_sp1.sprite = _spriteCollection.GetSpriteGroup("Closed").sprites[_colorId];
			_sp2.sprite = _spriteCollection.GetSpriteGroup("Open").sprites[_colorId];
			// At level 1 the open sprite is copied onto the first renderer. Otherwise alpha shows
			// the closed sprite above level 1 and the open one when not.
			if (power == 1)
			{
				_sp1.sprite = _sp2.sprite;
				artRootComponent.SwitchRenders(power - 1);
			}
			else
			{
				_sp1.color = new Color(1f, 1f, 1f, _level > 1 ? 1 : 0);
				_sp2.color = new Color(1f, 1f, 1f, _level > 1 ? 0 : 1);
			}
		}

		private void ChangeLevel(int newLevel)
		{
			_level = newLevel;
			if (_level > 0)
			{
				StartCoroutine(ChangeLevelRoutine());
			}
			else
			{
				TryCrush();
			}
		}

		private IEnumerator ChangeLevelRoutine()
		{
			MechSet.PlayEffect<EffectBase>("TapEffect", transform.position);
			PlayAnimation("Umbrella_Rotation");
			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName);
			float animDuration = GetAnimationLength("Umbrella_Rotation");
			yield return new WaitForSeconds(animDuration);
			yield return 0;
			// The routine waits for the rotation, then one frame, then one more frame if the chip
			// is falling, before resetting the art.
			if (falling)
			{
				yield return 0;
			}

			if (_sp1 != null && _sp2 != null)
			{
				_sp1.sprite = _sp2.sprite;
				_sp1.color = Color.white;
				Transform tr = _sp1.transform;
				tr.rotation = Quaternion.identity;
				// Resetting the first renderer's transform shows the open sprite upright, at its
				// normal scale and place.
				tr.localScale = Vector3Int.one;
				tr.localPosition = Vector3Int.zero;
				artRootComponent.SwitchRenders(0);
			}

			_isChangingLevel = false;
		}

		public override string MechSetName => "Umbrella";

		private void TryCrush(bool force = false)
		{
			// Unless forced, crushing waits until the level reaches zero.
			if (!force && _level > 0)
			{
				return;
			}

			// Colour-chip handlers are notified before the collect and the destruction.
			EventManager.Instance.Call<IMatch3ColorChipHandler>((x) => x.OnColorChipCollect(this));
			var logic = SessionAssistant.logic;
			var collectItemData = new CollectItemData()
			{
				id = (int)ChipColor.Umbrella,
				mechSettingsName = MechSetName,
				item = _tr,
				bornPos = _tr.position,
				onCollectSound = AudioFXData.CollectClipName,
			};
			logic.Collect(collectItemData);
			MechSet.PlayEffect<EffectBase>("CrushEffect", transform.position);
			DestroyChip();
		}

		public override void OnClick(IHandlerVisitor visitor)
		{
			visitor.OnClick(this);
		}

		public override bool OnClear()
		{
			base.OnClear();
			TryCrush(true);
			return true;
		}

		public override void OnHammerClick(HammerHandlerVisitor visitor)
		{
			visitor.ApplyHammer(this, () =>
			{
				DoInteraction();
				return true;
			});
		}

		public override bool OnDefaultClick(Slot selected)
		{
			if (_isChangingLevel)
			{
				return false;
			}

			StopAnimation();
			// A tap plays the closed or opened tap animation by level and never changes the level.
			if (_level > 1)
			{
				PlayAnimation(_umbrellaTapClosed);
			}
			else
			{
				MechSet.PlayEffect<EffectBase>("TapEffect", transform.position);
				PlayAnimation(_umbrellaTapOpened);
			}

			MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.ClickClipName);
			return false;
		}
	}
}
