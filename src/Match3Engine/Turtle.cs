/*
 * A chip that walks one slot at a time in a fixed direction, clearing what it steps onto and
 * changing shell colour after each step. A step is triggered by a nearby match of its current
 * colour, a hammer hit or a clear. It is refused when the next slot is missing or holds a blocked
 * chip. The turtle is collected and destroyed after a step that lands by a wall, before a missing
 * slot or before water.
 */
using System;
using Core.InputModule.GameHandlers;
using DG.Tweening;
using Match3Engine.Features;
using UnityEngine;

namespace Match3Engine
{
    public class Turtle : Chip
    {
        [SerializeField] private float moveSpeed;
        [SerializeField] private SpriteRenderer ShellSpriteRenderer;
        [SerializeField] private SpriteRenderer body;
        [Space(10)] [SerializeField] private SpriteCollection _spriteCollection;
        public Color[] colorSet;
        public SpriteRenderer[] sprites;

        private Side _moveSide;
        private bool _random;
        private int _colorIndex;
        private int[] _colorsID;

        /// <summary>
        /// The first shell sprite and tint come from the first colour, since _colorIndex starts at
        /// 0. Facing left rotates the turtle 180 degrees and flips the body.
        /// </summary>
        public void Initialize(bool moveRight, string allColors)
        {
            var colors = GetColors(allColors);
            ShellSpriteRenderer.sprite = _spriteCollection.GetDefaultSpriteGroup().sprites[colors[_colorIndex]];
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].color = colorSet[colors[_colorIndex]];
            }

            _colorsID = colors;
            _moveSide = Side.Right;
            if (!moveRight)
            {
                _tr.Rotate(Vector3.up, 180);
                body.flipX = true;
                _moveSide = Side.Left;
            }

            PlayAnimation("Idle");
        }

        private int[] GetColors(string allColors)
        {
            int[] result = null;
            // Colours come as a comma-separated list of ids, e.g. "2,5" gives [2, 5]; an empty
            // string is treated as "-1".
            if (string.IsNullOrEmpty(allColors))
            {
                allColors = "-1";
            }

            var colorTexts = allColors.Split(',');
            result = new int[colorTexts.Length];
            for (int i = 0; i < colorTexts.Length; i++)
            {
                result[i] = int.Parse(colorTexts[i]);
            }

            // A leading -1 replaces the list with every fruit id on the field and makes colour
            // changes random.
            if (result[0] == -1)
            {
                result = new int[MonoSingleton<FieldAssistant>.Instance.fieldData.fruits.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = MonoSingleton<FieldAssistant>.Instance.fieldData.fruits[i].num;
                    _random = true;
                }
            }

            return result;
        }

        protected override void DestroyChip()
        {
            // The turtle is collected through the session logic before the base destruction runs.
            var logic = SessionAssistant.logic;
            var collectItemData = new CollectItemData()
            {
                id = Id,
                item = _tr,
                mechSettingsName = MechSetName,
                bornPos = _tr.position,
                simple = true
            };
            logic.Collect(collectItemData);
            base.DestroyChip();
        }

        public override string MechSetName => "Turtle";

        private void PlayExplodeAnimation()
        {
            StopAnimation();
            PlayAnimation("Hide");
            PlayAnimation("Idle", true);
        }

        public bool TryCrush(bool dontDeleteContent = false)
        {
            if (parentSlot == null)
            {
                return false;
            }

            if (parentSlot.waitChip)
            {
                // A waiting flag left on the turtle's own slot is cleared before stepping.
                parentSlot.waitChip = false;
            }

            Slot nextSlot = parentSlot[_moveSide];
            if (nextSlot == null || !CanMoveToNext(nextSlot.GetChild<Chip>()))
            {
                return false;
            }

            // The turtle is destroyed after this step if the next slot has a wall on the moving
            // side, nothing lies beyond it, or a Water chip sits beyond it.
            var needDestroy = nextSlot.GetWall(_moveSide) || nextSlot[_moveSide] == null ||
                              nextSlot[_moveSide].GetChild<Water>();
            if (nextSlot.GetChild<Rainbow>())
            {
                // A rainbow is cleared first, and the move waits for its OnRainbowDestroy
                // callback.
                nextSlot.GetChild<Rainbow>().OnRainbowDestroy = () => { MoveToNextSlot(nextSlot, needDestroy); };
                DeleteSlotCotent(nextSlot);
                return true;
            }

            // OnClear passes true to skip clearing here; any chip still in the slot is cleared
            // when the tween arrives.
            if (!dontDeleteContent)
            {
                DeleteSlotCotent(nextSlot);
            }

            MoveToNextSlot(nextSlot, needDestroy);
            return true;
        }

        private bool CanMoveToNext(Chip chip)
        {
            if (chip)
            {
                // Blocks a turtle heading the same way and an alarm clock that cannot be
                // collected.
                if (chip.Id == (int)ChipType.Turtle && _moveSide == (chip as Turtle)._moveSide)
                {
                    return false;
                }

                if (chip.Id == (int)ChipType.AlarmClock)
                {
                    return (chip as AlarmClock).canCollect;
                }

                // Other chips block only if listed in turtleBlockedChips; an empty slot never
                // blocks.
                return !GameManager.Match3Module.MechanicsInteraction.IsElementBlocked(chip.Id,
                    GameManager.Match3Module.MechanicsInteraction.turtleBlockedChips);
            }

            return true;
        }

        public void MoveToNextSlot(Slot nextSlot, bool needDestroy)
        {
            // The target slot stays marked as waiting until the move tween completes.
            nextSlot.waitChip = true;
            StopAnimation();
            PlayAnimation("Move");
            MakeAction<ImpulsFeature>(x => x.ActivateImpuls(false));
            // moveSpeed is passed as the tween duration, so larger values move more slowly.
            _tr.DOMove(nextSlot.transform.position, moveSpeed).OnComplete(() =>
            {
                MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MoveClipName);
                if (nextSlot.GetChild<Chip>(false))
                {
                    nextSlot.GetChild<Chip>(false).OnClear();
                }

                if (Parent)
                {
                    // The turtle leaves its old parent before joining the next slot, then takes
                    // its next colour.
                    Parent.Remove(this);
                }

                nextSlot.Insert(this);
                NextColor();
                PlayAnimation("Idle");
                MakeAction<ImpulsFeature>(x => x.ActivateImpuls(true));
                if (needDestroy)
                {
                    DestroyChip();
                }

                nextSlot.waitChip = false;
            });
        }

        private void NextColor()
        {
            if (_random)
            {
                // Random mode can pick any colour, including the current one. Otherwise the index
                // cycles, e.g. with three colours 0, 1, 2, 0.
                _colorIndex = UnityEngine.Random.Range(0, _colorsID.Length);
            }
            else
            {
                _colorIndex++;
                if (_colorIndex >= _colorsID.Length)
                {
                    _colorIndex = 0;
                }
            }

            ShellSpriteRenderer.sprite = _spriteCollection.GetDefaultSpriteGroup().sprites[_colorsID[_colorIndex]];
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].color = colorSet[_colorsID[_colorIndex]];
            }
        }

        private void DeleteSlotCotent(Slot slot)
        {
            var child = slot.GetChild<Chip>(false);
            // Slots on a transporter or holding an Empty chip are left as they are.
            if (slot.GetSubstrate<Transporter>() ||
                (child is Empty))
            {
                return;
            }

            slot.OnClear();

            // Clearing a slot counts as the first move if none has been made yet.
            if (!SessionAssistant.logic.IsFirstMoveMaked)
            {
                SessionAssistant.logic.ProcessFirstMove();
            }
        }

        public override bool OnMatch()
        {
            return false;
        }

        public override bool OnExplode()
        {
            PlayExplodeAnimation();
            return true;
        }

        public override bool OnMatchNear(int nearId)
        {
            // Only a match of the turtle's current colour makes it step.
            if (nearId == _colorsID[_colorIndex])
            {
                MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName);
                return TryCrush(false);
            }

            return false;
        }

        public override bool OnClear()
        {
            return TryCrush(true);
        }

        public override void OnClick(IHandlerVisitor visitor)
        {
            visitor.OnClick(this);
        }

        public override void OnHammerClick(HammerHandlerVisitor visitor)
        {
            visitor.ApplyHammer(this, () => TryCrush(false));
        }

        public override bool OnDefaultClick(Slot selected)
        {
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.ClickClipName);
            StopAnimation();
            PlayAnimation("Tap");
            PlayAnimation("Idle", true);
            // A tap only plays the tap animation and returns to idle; it never moves the turtle.
            return false;
        }
    }
}
