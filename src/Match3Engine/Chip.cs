using System;
using Core.InputModule.GameHandlers;
using Match3Engine.Core;
using Match3Engine.Features;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// A piece on the board, identified by its colour id. It lives in a slot, falls with gravity,
    /// and is collected towards the level goals when matched.
    /// </summary>
    public class Chip : Element
    {
        [SerializeField] protected int _id;

        public bool LockSwap;
        public bool LockMatch;
        public bool LockReplace;
        /// <summary>
        /// Set when gravity may not move the chip.
        /// </summary>
        public bool LockGravity;

        [NonSerialized] public bool matching;
        [NonSerialized] public bool destroing;
        /// <summary>
        /// Set when gravity moves the chip; cleared once the chip has reached its slot.
        /// </summary>
        [NonSerialized] public bool falling;
        [NonSerialized] public int movementID;
        /// <summary>
        /// Set on a chip of a match while it merges into a bonus chip (a match completes at once
        /// here, so no chip is left with it set).
        /// </summary>
        [NonSerialized] public bool collapseToPowerup;

        [SerializeField] protected string _tapAnimClipName = "Tap";
        [SerializeField] private ArtRootVerticalGroup _artRoot;

        private int _flashEvent = -1;

        public virtual int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The goal id the chip stands for: its own colour unless it makes chips of another.
        /// </summary>
        public virtual int CollectId
        {
            get { return Id; }
        }

        /// <summary>
        /// The chip's renderers (art layers).
        /// </summary>
        public ArtRootComponent artRootComponent
        {
            get { return _artRoot; }
        }

        protected Transform _tr
        {
            get { return transform; }
        }

        /// <summary>
        /// The slot holding the chip, also through a chip it is nested in.
        /// </summary>
        public Slot parentSlot
        {
            get
            {
                Slot slot = Parent as Slot;
                if (slot != null)
                {
                    return slot;
                }
                Chip chip = Parent as Chip;
                return chip != null ? chip.parentSlot : null;
            }
        }

        /// <summary>
        /// The clip the chip was last told to play (no visible effect here).
        /// </summary>
        public string AnimationName { get; private set; } = "Idle";

        protected virtual void Awake()
        {
            if (GetComponent<GravityFeature>() == null)
            {
                gameObject.AddComponent<GravityFeature>();
            }
        }

        /// <summary>
        /// Collects the chip for the level goals and removes it. A chip already being destroyed
        /// is not counted twice.
        /// </summary>
        public virtual bool OnMatch()
        {
            if (destroing)
            {
                return false;
            }
            destroing = true;
            if (SessionAssistant.logic != null)
            {
                SessionAssistant.logic.Collect(new CollectItemData {id = Id, item = transform, bornPos = transform.position, mechSettingsName = MechSetName});
            }
            EventManager.Instance.Call<IMatch3ColorChipHandler>(x => x.OnColorChipCollect(this));
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName);
            DestroyChip();
            return true;
        }

        /// <summary>
        /// A match of colour nearId happened next to the chip; true when the chip reacted.
        /// </summary>
        public virtual bool OnMatchNear(int nearId)
        {
            return false;
        }

        /// <summary>
        /// Hit by an explosion: a plain chip is collected like a match.
        /// </summary>
        public virtual bool OnExplode()
        {
            return OnMatch();
        }

        /// <summary>
        /// A tap on the chip's slot; true when the chip reacted (a plain chip does not).
        /// </summary>
        public virtual bool OnDefaultClick(Slot selected)
        {
            return false;
        }

        /// <summary>
        /// Where the chip's art is centred; a chip covering several slots overrides it.
        /// </summary>
        public virtual Vector3 GetElementCenter()
        {
            return transform.position;
        }

        public bool CanInteract()
        {
            return !destroing && !matching && !falling && gameObject.activeSelf;
        }

        /// <summary>
        /// Plays the clip now, or once the current one ends when queued.
        /// </summary>
        public virtual void PlayAnimation(string name, bool queued = false)
        {
            AnimationName = name;
            if (_animation && queued)
            {
                _animation.PlayQueued(name);
            }
            else if (_animation)
            {
                _animation.Play(name);
            }
        }

        public virtual void PlayIdleAnimation(bool queued = false)
        {
            PlayAnimation("Idle", queued);
        }

        public virtual void StopAnimation()
        {
            if (_animation)
            {
                _animation.Stop();
            }
        }

        /// <summary>
        /// The clip's length in seconds, 0 for a clip the chip does not have.
        /// </summary>
        public float GetAnimationLength(string name)
        {
            AnimationState state = _animation ? _animation[name] : null;
            return state ? state.length : 0f;
        }

        /// <summary>
        /// A clear takes the chip off the board without counting it for the goals; chips that
        /// count when cleared add that.
        /// </summary>
        public override bool OnClear()
        {
            destroing = true;
            DestroyChip();
            return true;
        }

        /// <summary>
        /// A tap while a booster handles taps: the visitor takes the chip by its kind.
        /// </summary>
        public virtual void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }

        /// <summary>
        /// The hammer hits a plain chip as an explosion does.
        /// </summary>
        public virtual void OnHammerClick(HammerHandlerVisitor visitor)
        {
            visitor.ApplyHammer(this, OnExplode);
        }

        /// <summary>
        /// Flashes as a hint until the session's EventCount moves past eventCount.
        /// </summary>
        public void Flashing(int eventCount)
        {
            _flashEvent = eventCount;
            PlayAnimation("Flashing");
        }

        public void StopFlashingAnim()
        {
            _flashEvent = -1;
            if (AnimationName == "Flashing")
            {
                PlayIdleAnimation();
            }
        }

        /// <summary>
        /// Hides a chip covered by a bigger one or replaced by another; a hidden chip leaves its
        /// parent and takes no part in play.
        /// </summary>
        public void HideChip()
        {
            if (Parent != null)
            {
                Parent.Remove(this);
            }
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs the action on the chip's feature component of type TFeature, if it has one.
        /// </summary>
        public void MakeAction<TFeature>(Action<TFeature> action) where TFeature : Component
        {
            TFeature feature = GetComponent<TFeature>();
            if (feature != null)
            {
                action(feature);
            }
        }

        /// <summary>
        /// Slides the chip towards its slot; falling ends when it arrives. A stale hint stops.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            if (_flashEvent >= 0 && SessionAssistant.Instance.EventCount != _flashEvent)
            {
                StopFlashingAnim();
            }
            Vector3 pos = transform.localPosition;
            float distance = pos.magnitude;
            if (distance <= 0f)
            {
                falling = false;
                return;
            }
            FieldManager fieldManager = GameManager.Match3Module.FieldManager;
            GravitySettings settings = fieldManager.GravitySettings;
            float step = (settings != null ? settings.fallSpeed : GravitySettings.DefaultFallSpeed) * fieldManager.slotDistance * deltaTime;
            transform.localPosition = distance <= step ? Vector3.zero : pos - pos * (step / distance);
        }

        /// <summary>
        /// Removes the chip after delay seconds (its destroy animation).
        /// </summary>
        protected void DestroyChip(float delay)
        {
            InvokeHelper.Invoke(DestroyChip, delay);
        }

        protected virtual void DestroyChip()
        {
            if (Parent != null)
            {
                Parent.Remove(this);
            }
            transform.SetParent(null, true);
            Destroy(gameObject);
            if (FieldAssistant.HasInstance)
            {
                FieldAssistant.Instance.WakeGravity();
            }
        }
    }
}
