/*
 * Flies newly made chips from a box onto randomly chosen eligible slots and swaps them in for the
 * chips already there. SpawnRoutine picks slots through AllowedChipPredicate and the
 * GetRandomSlots hook, and asks the subclass for each chip through GetSpawnChip. It tweens the
 * chips in and, after the longest flight, replaces the old chips and reports to OnSpawnComplete.
 * Slots and their chips stay locked for the whole flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CustomTween;
using DG.Tweening;
using Match3Engine.Features;
using UnityEngine;

namespace Match3Engine
{
    public abstract class SpawnBox : Chip
    {
        [Header("SpawnBox Properties")]
        public Transform[] spawnStartPoints;

        [SerializeField] private DOTweenAnimationSet _flyChipAnimSet;
        [SerializeField] private float _minFlyDuration = 0.5f;
        [SerializeField] private float _moveSpeed = 5f;

        protected IEnumerator SpawnRoutine(int pointsCount, bool destroyChip = false)
        {
            List<GameObject> flyParticles = new List<GameObject>();
            Dictionary<Slot, Chip> spawnedChips = new Dictionary<Slot, Chip>();
            List<Slot> slots = new List<Slot>();

            float delay = 0f;
            float flyDuration = 0f;
            MonoSingleton<FieldAssistant>.Instance.GetSlotlist(GameManager.Match3Module.FieldManager.Match3Field.allSlots,
                AllowedChipPredicate, ref slots);
            // The default GetRandomSlots returns the list unchanged. The count is capped at the
            // number of eligible slots, e.g. 4 points with 2 eligible slots gives 2 flights.
            slots = GetRandomSlots(slots);
            int count = Mathf.Min(slots.Count, pointsCount);
            int spawnedCount = 0;
            int pointIndex = 0;
            for (int i = 0; i < count; i++)
            {
                var spawnedChip = GetSpawnChip();
                // A null chip is logged in debug mode and not counted, so it adds to the missing
                // count passed to OnSpawnComplete.
                if (spawnedChip == null)
                {
                    if (ResourceManager.GetGeneralSettings().DebugMode)
                    {
                        Debug.LogError("Incorrect id for fruitBox " + CollectId +
                                       ". CRITICAL ERROR!!! FIX IT! Level: " +
                                       MonoSingleton<LevelLoadController>.Instance.LoadedLevelNum);
                    }
                }
                else
                {
                    spawnedCount++;
                    int index = UnityEngine.Random.Range(0, slots.Count);
                    var slot = slots[index];
                    // Removing the picked slot means no slot receives two chips, which also keeps
                    // the dictionary keys unique.
                    slots.RemoveAt(index);
                    // Locking the slot and its current chip stops the eligibility check and swaps
                    // from touching it until the new chip lands.
                    slot.waitChip = true;
                    slot.LockReplace = true;
                    if (slot.GetChild<Chip>(false))
                    {
                        slot.GetChild<Chip>(false).LockSwap = true;
                    }

                    spawnedChips.Add(slot, spawnedChip);
                    // The start points are used in turn: with 3 points the indices go 0, 1, 2, 0.
                    if (pointIndex >= spawnStartPoints.Length)
                    {
                        pointIndex = 0;
                    }

                    spawnedChip.transform.position = spawnStartPoints[pointIndex++].position;
                    foreach (Renderer renderer in spawnedChip.artRootComponent.GetRenders())
                    {
                        // Raising the sorting order by 70 draws the flying chip above the field;
                        // it is lowered by the same amount once the chip is placed.
                        renderer.sortingOrder += 70;
                    }

                    GameObject flyParticle = MonoSingleton<PoolManager>.Instance.FlyParticle_Pool.GetObject()
                        .Spawn(spawnedChip.transform, spawnedChip.transform.position).gameObject;
                    flyParticles.Add(flyParticle);
                    float distance = Vector3.Distance(spawnedChip.transform.position, slot.transform.position);
                    // Flight time grows with the square root of distance: at 5 units and a
                    // _moveSpeed of 5 it is 0.5 + sqrt(1) = 1.5 seconds with the default minimum.
                    flyDuration = _minFlyDuration + Mathf.Sqrt(distance / _moveSpeed);
                    _flyChipAnimSet.DOPlay(spawnedChip.transform, spawnedChip.transform.position, slot.transform.position,
                        null, null, null, flyDuration, () => { OnChipFlyToDestPoint(spawnedChip); });
                    if (flyDuration > delay)
                    {
                        delay = flyDuration;
                    }
                }
            }

            if (spawnedCount > 0)
            {
                // The old chips fade out over the last 0.2 seconds of the longest flight, so the
                // total wait equals that flight.
                yield return new WaitForSeconds(delay - 0.2f);

                foreach (var pair in spawnedChips)
                {
                    if (pair.Key.GetChild<Chip>(false))
                    {
                        var spriteRenderer = pair.Key.GetChild<Chip>(false).GetComponentInChildren<SpriteRenderer>();
                        if (spriteRenderer != null)
                        {
                            spriteRenderer.DOColor(Constants.TRANSPARENT_COLOR, 0.2f);
                        }
                    }
                }

                yield return new WaitForSeconds(0.2f);
                foreach (var flyParticle in flyParticles)
                {
                    UnityEngine.Object.Destroy(flyParticle.gameObject);
                }

                foreach (var pair in spawnedChips)
                {
                    foreach (Renderer renderer in pair.Value.artRootComponent.GetRenders())
                    {
                        renderer.sortingOrder -= 70;
                    }

                    var chip = pair.Key.GetChild<Chip>(false);
                    if (chip)
                    {
                        var spriteRenderer = chip.GetComponentInChildren<SpriteRenderer>();
                        if (spriteRenderer != null)
                        {
                            spriteRenderer.DOKill();
                            spriteRenderer.color = Color.white;
                        }

                        chip.LockSwap = false;
                        chip.HideChip();
                    }

                    if (pair.Value.Parent)
                    {
                        pair.Value.Parent.Remove(pair.Value);
                    }

                    pair.Key.Insert(pair.Value, 0);
                    pair.Key.waitChip = false;
                    pair.Key.LockReplace = false;
                    pair.Value.transform.localPosition = Vector3.zero;
                }

                // Both branches report how many chips landed and how many of pointsCount were not
                // placed.
                OnSpawnComplete(spawnedCount, pointsCount - spawnedCount, destroyChip);
            }
            else
            {
                OnSpawnComplete(spawnedCount, pointsCount - spawnedCount, destroyChip);
            }
        }

        protected abstract Chip GetSpawnChip();

        protected virtual bool AllowedChipPredicate(Slot slot)
        {
            Chip child = slot.GetChild<Chip>(false);
            // A slot qualifies only if it is not waiting or locked and has no transporter or
            // portal substrate. It must also hold a Berry that is not locked, not collapsing into
            // a powerup, not of the box's CollectId and not needed for the level target.
            return !slot.waitChip && !slot.LockReplace &&
                   slot.GetSubstrate<Transporter>() == null && slot.GetSubstrate<Portal>() == null && child != null &&
                   child is Berry && !child.LockReplace && !child.collapseToPowerup &&
                   child.Id != CollectId && !SessionAssistant.logic.IsTileNeedForCompleteTarget(child.Id);
        }

        public virtual List<Slot> GetRandomSlots(List<Slot> list)
        {
            return list;
        }

        protected abstract void OnSpawnComplete(int spawnedCount, int missingCount, bool destroyChip);

        /// <summary>
        /// Called by each chip's flight tween when it reaches its slot; empty by default.
        /// </summary>
        public virtual void OnChipFlyToDestPoint(Chip chip)
        {
        }
    }
}
