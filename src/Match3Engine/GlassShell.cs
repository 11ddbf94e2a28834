/*
 * A large chip covering a 3x3 block of slots that takes eight hits from explosions or nearby
 * matches, at most one per SessionAssistant event. Each hit fires the next per-hit animator
 * trigger plus the damage trigger. The eighth hit starts DestroyRoutine, which waits for the field
 * to settle, plays the destroy animation, explodes every slot on the field in order of distance
 * from the shell center, and removes the chip. Taps only play a click sound and a tap animation
 * layer.
 */
namespace Match3Engine
{
    using Match3Engine.Core;
    using Spine.Unity;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Serialization;

    public class GlassShell : Chip
    {
        private const int TRAY_ITEMS_COUNT = 8;

        /// <summary>
        /// Hits left; it counts down from TRAY_ITEMS_COUNT and reaching zero is what starts the
        /// destroy routine.
        /// </summary>
        private int _currentItemsCount;
        private int _eventCount;

        [SerializeField] private UnityEngine.Animator animController;
        [SpineAnimation()]
        [SerializeField] private string[] _anims;
        private bool _canPlayTapAnim = false;

        [SerializeField] private string _damageAnim = "damage1";
        [SerializeField] private string _destroyAnim = "destroy";
        [SerializeField] private float _destroyAnimDuration = 1f;

        public void Initialize()
        {
            _currentItemsCount = TRAY_ITEMS_COUNT;

            if (GameManager.Match3Module.IsActive)
            {
                // Storing the current event count here makes OnInteract ignore a hit that arrives
                // in the same event in which the shell was set up.
                _eventCount = MonoSingleton<SessionAssistant>.Instance.EventCount;
            }
            _canPlayTapAnim = true;
        }

        public override string MechSetName => "GlassShell";

        public override bool OnExplode()
        {
            OnInteract();

            // Reports the hit as handled even when OnInteract ignored it.
            return true;
        }

        public override bool OnMatchNear(int nearId)
        {
            OnInteract();

            return true;
        }

        private void OnInteract()
        {
            // prevent interactation in the same event
            if (_eventCount == MonoSingleton<SessionAssistant>.Instance.EventCount)
            {
                return;
            }

            if (_currentItemsCount < 1)
            {
                return;
            }
            _eventCount = MonoSingleton<SessionAssistant>.Instance.EventCount;

            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.MatchClipName);

            // The index grows with each hit: with 8 items left it uses entry 0 and on the last
            // item entry 7, so _anims needs eight entries.
            animController.SetTrigger(_anims[TRAY_ITEMS_COUNT - _currentItemsCount]);
               
            animController.SetTrigger(_damageAnim);
            _currentItemsCount--;
            // remove tray with animation
            if (_currentItemsCount == 0)
            {
                StartCoroutine(DestroyRoutine());

                return;
            }
        }

        private IEnumerator DestroyRoutine()
        {
            yield return WaitFieldProcesses();
            // start animation with animation controller
            MonoSingleton<SessionAssistant>.Instance.Animate(+1);
            // These increments are matched by the decrements at the end of the routine and keep
            // the session marked busy while the field is being exploded.
            MonoSingleton<SessionAssistant>.Instance.Matching(+1);

            animController.SetTrigger(_destroyAnim);
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.CrushClipName);

            yield return new WaitForSeconds(_destroyAnimDuration);

            Vector3 center = GetElementCenter();
            List<Slot> slots = new List<Slot>(GameManager.Match3Module.FieldManager.Match3Field.allSlots);
            // Slots are ordered by their distance from the shell center, nearest first.
            slots.Sort((sA, sB) => Vector3.Distance(sA.transform.position, center).CompareTo(Vector3.Distance(sB.transform.position, center)));
            // Starting at 1 lets rings 0 and 1 explode with no pause; each time a larger ring
            // first appears, the loop waits 0.03 s after exploding that slot. For example, a slot
            // 2 columns and 1 row away is ring 2.
            int lastRing = 1;
            Slot centerSlot = parentSlot[Side.TopRight];

            foreach (Slot s in slots)
            {
                s.OnExplode();
                int ring = Mathf.Max(Mathf.Abs(s.x - centerSlot.x), Mathf.Abs(s.y - centerSlot.y));
                if (ring > lastRing)
                {
                    lastRing = ring;
                    yield return new WaitForSeconds(0.03f);
                }
            }

            if (Parent != null)
            {
                Parent.Remove(this);
            }

            MonoSingleton<SessionAssistant>.Instance.Animate(-1);
            MonoSingleton<SessionAssistant>.Instance.Matching(-1);
            DestroyChip(1f);
        }

        /// <summary>
        /// The offset works out to 0.855 on both x and y from the parent slot's position.
        /// </summary>
        public override Vector3 GetElementCenter() => parentSlot.transform.position + new Vector3(6f * 0.5f * 0.285f, 6 * 0.5f * 0.285f, 0f);

        /// <summary>
        /// Expects fromElement to be a Slot and all eight other slots of the 3x3 block to exist, as
        /// neither is null-checked; those eight are unlinked and matched before the origin slot
        /// itself.
        /// </summary>
        public override void OnRemoved(Element fromElement)
        {
            Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
            Slot slot = fromElement as Slot;
            int size = 3;

            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }

                    Slot s = field.GetSlot(slot.x + i, slot.y + j);

                    s.UnLinkChip(this);
                    s.OnMatch();
                }
            }

            slot.OnMatch();

            base.OnRemoved(fromElement);
        }

        /// <summary>
        /// After an initial 0.2 s, it keeps waiting until CanIWait is still true after a further
        /// 0.2 s pause, so a brief lull does not count as a settled field.
        /// </summary>
        private IEnumerator WaitFieldProcesses()
        {
            yield return new WaitForSeconds(0.2f);
            SessionAssistant sessionAssistant = MonoSingleton<SessionAssistant>.Instance;

            bool needWait = !sessionAssistant.CanIWait();

            while (needWait)
            {
                while (!sessionAssistant.CanIWait())
                {
                    yield return null;
                }

                yield return new WaitForSeconds(0.2f);

                needWait = !sessionAssistant.CanIWait();
            }
        }

        public override bool OnDefaultClick(Slot selected)
        {
            MonoSingleton<AudioAssistant>.Instance.Shot(AudioFXData.ClickClipName);
            // Every tap fires the trigger and raises layer 2, but only a tap while _canPlayTapAnim
            // is true schedules the reset 4 s later; taps inside that window schedule nothing
            // more.
            animController.SetTrigger(_tapAnimClipName);
            animController.SetLayerWeight(2, 1f);

            if (_canPlayTapAnim)
            {
                _canPlayTapAnim = !_canPlayTapAnim;

                InvokeHelper.Invoke(() => 
                {
                    animController.SetLayerWeight(2, 0f);
                    _canPlayTapAnim = !_canPlayTapAnim;
                }, 4f, false);
            }

            return true;
        }
    }
}
