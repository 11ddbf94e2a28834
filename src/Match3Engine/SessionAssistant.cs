/*
 * Runs one match-3 play session. It creates and tears down the level logic, forwards per-frame
 * updates to an updater object, and keeps integer gate counters that other systems raise and lower
 * to decide when chips may animate, match, fall or finish. Matches are found by asking each slot
 * for a Solution, and CheckMatch turns the best one into an animation call that picks a bonus type
 * by match size and shape. Possible moves are found by swapping neighbouring chip ids in place,
 * analysing both slots and swapping back. Two coroutines started by StartSession watch EventCount,
 * which play events raise, to show a hint after an idle wait and to shuffle the board when no move
 * is left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Utils;
using DG.Tweening;
using Match3Engine.FUE;
using Randomizing;
using UnityEngine;
using WaitWhile = Utils.WaitWhile;

namespace Match3Engine
{
    public class SessionAssistant : MonoSingleton<SessionAssistant>
    {
        #region Settings

        /// <summary>
        /// Gates Update. Initialize sets it after creating the updater, and DeInitialize clears it
        /// before nulling the updater, so Update only calls an updater that exists.
        /// </summary>
        [SerializeField]
        private bool _update;
        /// <summary>
        /// These four rates are used only in PVP mode, where Initialize passes them to a
        /// ControlledSessionUpdater; other modes ignore them.
        /// </summary>
        [SerializeField]
        private float _gravityUpdateFrequency = 10f;
        [SerializeField]
        private float _fieldUpdateFrequency = 60f;
        [SerializeField]
        private float _spawnerUpdateFrequency = 10f;
        [SerializeField]
        private float _autoMatchUpdateFrequency = 10f;
        /// <summary>
        /// When false, CheckMatch skips every bonus path and only sends plain matches of three or
        /// more in a line.
        /// </summary>
        public bool canMatchBombs = true;
        [HideInInspector]
        public bool showHint = true;
        #endregion


        #region Config
        /// <summary>
        /// Result of one slot's match analysis, with x and y as the origin slot. lH and rH count
        /// matching chips to the lower and higher x of the origin, and bV and tV do the same along
        /// y, so rH + lH &gt; 1 means a horizontal line of at least three. The diag fields are
        /// checked with the arm counts in CheckMatch to spot corner shapes, potencial ranks
        /// solutions against each other, and waiting marks a result that must not be acted on yet.
        /// </summary>
        [Serializable]
        public class Solution
        {
            public bool waiting;

            public int potencial;
            public int x;
            public int y;
            public bool v;
            public bool h;
            public int tV;
            public int bV;
            public int rH;
            public int lH;
            public int diagTL;
            public int diagTR;
            public int diagBL;
            public int diagBR;
            public List<Vector2Int> slots = new List<Vector2Int>(8);

            public Solution()
            {
            }

            /// <summary>
            /// The slots are added one by one, so the copy gets its own list and later changes to
            /// either list do not reach the other.
            /// </summary>
            public Solution (Solution sol)
            {
                waiting = sol.waiting;

                potencial = sol.potencial;
                x = sol.x;
                y = sol.y;
                v = sol.v;
                h = sol.h;
                tV = sol.tV;
                bV = sol.bV;
                rH = sol.rH;
                lH = sol.lH;
                diagTL = sol.diagTL;
                diagTR = sol.diagTR;
                diagBL = sol.diagBL;
                diagBR = sol.diagBR;
                for (int i = 0; i < sol.slots.Count; ++i)
                    slots.Add(sol.slots[i]);
            }

            /// <summary>
            /// Resets every field to its default so the instance can be reused. List.Clear keeps
            /// the list's capacity.
            /// </summary>
            public void Clear()
            {
                waiting = false;

                potencial = 0;
                x = 0;
                y = 0;
                v = false;
                h = false;
                tV = 0;
                bV = 0;
                rH = 0;
                lH = 0;
                diagTL = 0;
                diagTR = 0;
                diagBL = 0;
                diagBR = 0;
                slots.Clear();
            }
        }

        /// <summary>
        /// A candidate swap between two adjacent slots. AnalizMove sets solution to the stronger
        /// non-waiting result of the swap, and it stays null when the swap makes no match.
        /// </summary>
        public class Move
        {
            public readonly int fromX;
            public readonly int fromY;
            public readonly int toX;
            public readonly int toY;
            public Solution solution;

            public Move(int fromX, int fromY, int toX, int toY)
            {
                this.fromX = fromX;
                this.fromY = fromY;
                this.toX = toX;
                this.toY = toY;
            }
        }
        #endregion

        /// <summary>
        /// Static and shared by every reader of the session. DeInitialize destroys the component
        /// but does not reassign this field; StartSession replaces it with a new component.
        /// </summary>
        public static CollectLevelLogic logic;
        public bool shuffling;
        /// <summary>
        /// Gate counters, changed through Animate, Matching, Gravity and Waiting below. The CanI
        /// checks only test them for zero, so each +1 needs a matching -1; processing has no such
        /// method in this class.
        /// </summary>
        [HideInInspector] public int animate;
        [HideInInspector] public int matching;
        [HideInInspector] public int gravity;
        [HideInInspector] public int processing;
        [HideInInspector] public int waiting;
        [HideInInspector] public bool isPlaying;

        /// <summary>
        /// One list is reused for every search. FindSolutions clears it and returns this same
        /// instance, so a caller holding the result sees it change on the next search.
        /// </summary>
        private List<Solution> _solutions = new List<Solution>();
        private bool _updateMatching;
        /// <summary>
        /// Raised by GetMovementID after each match. CheckMatch compares chips' movementID values
        /// to find the chip that moved most recently.
        /// </summary>
        private int _lastMovementId;
        private Solution _solution;
        private Solution _bestSolution;

        /// <summary>
        /// Chips set flashing by ShowHint, kept so that StopHintsAnim can return them to idle.
        /// </summary>
        private List<Chip> _hintedChips = new List<Chip>();
        
        private IUpdater _updater;

        /// <summary>
        /// Reads 0 when no logic exists. The setter has no such check, so it needs a live session.
        /// </summary>
        public int MovesCount
        {
            get
            {
                if (logic != null)
                {
                    return logic.MovesCount;
                }
                return default;
            }
            set
            {
                logic.MovesCount = value;
            }
        }
        /// <summary>
        /// Raised by matches, resume, shuffle passes and hint stops. The hint and shuffle
        /// coroutines act only when it has grown since their last action, so an unchanged board is
        /// hinted or shuffled once rather than on every cycle.
        /// </summary>
        public int EventCount { get; set; }

        /// <summary>
        /// Clears every gate counter as well as the soft state. A counter left nonzero would stop
        /// matching, gravity or finishing for good, as would the flag of a shuffle cut short.
        /// </summary>
        public void FullReset()
        {
            animate = 0;
            gravity = 0;
            matching = 0;
            processing = 0;
            waiting = 0;
            shuffling = false;
            _lastMovementId = 0;

            SoftReset();

            isPlaying = false;
            showHint = true;
        }

        /// <summary>
        /// Unlike FullReset, it leaves the gate counters as they are. It only clears the event
        /// count, tears down the updater and logic, and stops a running tutorial.
        /// </summary>
        public void SoftReset()
        {
            EventCount = 0;

            DeInitialize();

            if (FUEController.fueInProgress)
            {
                FUEController.fueInProgress.StopTutor();
            }
        }

        /// <summary>
        /// SoftReset comes first so the previous logic component is destroyed before a new one is
        /// added. The logic is initialized before handlers receive it through Init, and StartLevel
        /// is sent only after that.
        /// </summary>
        public void StartSession(int levelNum, LevelDataSO levelData)
        {
            SoftReset();

            var hudGetter = LevelLoadController.Instance.HUDGetter;
            hudGetter.ResetToInitialState();
            isPlaying = true;

            logic = gameObject.AddComponent<CollectLevelLogic>();

            logic.Initialize(levelNum, levelData);

            EventManager.Instance.Call<IMatch3TaskLogicHandler>((x) => x.Init(logic));
            // Moves EventCount from 0 to 1, so the first check of both the hint and the shuffle
            // coroutines, which start with a last-seen value of 0, is allowed to act.
            EventCount++;
            EventManager.Instance.Call<IMatch3TaskLogicHandler>((x) => x.StartLevel());

            TryPlayFUE(levelData);

            hudGetter.SetLevelNum(levelNum, LevelLoadController.Match3Type);
            hudGetter.SetMovesCount(MovesCount);
            // Both coroutines run until StopAllCoroutines in DeInitialize or FinishLevel. A new
            // session restarts them here.
            StartCoroutine(ShowingHintRoutine());
            StartCoroutine(ShuffleRoutine());
            Initialize();

            EventManager.Instance.Call<IMatch3LevelAnalyticsHandler>((x) => x.OnLevelStart());

            if (ResourceManager.GetGeneralSettings().DebugMode)
            {
                Debug.Log("StartSession: New Session Started");
            }
        }

        /// <summary>
        /// PVP sessions update at the fixed rates set above, and every other mode uses the default
        /// updater. The flags are set only after _updater is assigned, so Update never sees them
        /// true with a null updater.
        /// </summary>
        public void Initialize()
        {
            if (LevelLoadController.Match3Type == Match3Type.PVP)
            {
                _updater = new ControlledSessionUpdater(_gravityUpdateFrequency,
                    _fieldUpdateFrequency, _spawnerUpdateFrequency, _autoMatchUpdateFrequency);
            }
            else
            {
                _updater = new DefaultSessionUpdater();
            }

            _update = true;
            _updateMatching = true;
        }

        /// <summary>
        /// The flags are cleared before the updater is nulled. StopAllCoroutines also ends a
        /// Shuffle that is in progress, so its own closing steps (Waiting(-1), unlocking input) do
        /// not run.
        /// </summary>
        public void DeInitialize()
        {
            _update = false;
            _updateMatching = false;
            _updater = null;
            StopAllCoroutines();

            if (logic != null)
            {
                logic.DeInitialize();
                Destroy(logic);
            }
        }

        /// <summary>
        /// Skipped when disabled in module settings or in Infinity mode. A controller component is
        /// added whenever fueData exists, but the tutor starts only when its key is non-empty.
        /// </summary>
        private void TryPlayFUE(LevelDataSO levelDataSO)
        {
            if (GameManager.Match3Module.GetModuleSettings<Match3ModuleSettings>().disableFUE
                || LevelLoadController.Match3Type == Match3Type.Infinity)
            {
                return;
            }

            var fueMechanic = levelDataSO.fueData;
            if (fueMechanic != null)
            {
                FUEController fueController = gameObject.AddComponent<FUEController>();

                if (!string.IsNullOrEmpty(fueMechanic.key))
                {
                    fueController.StartTutor(fueMechanic.key, fueMechanic);
                }
            }
        }

        /// <summary>
        /// Holding animate at nonzero blocks matching, solution search, gravity solving and the
        /// coroutines' waits. ContinueSession releases it only inside ShowField's callback.
        /// </summary>
        public void PauseSession()
        {
            isPlaying = false;
            ControlAssistant.Instance.LockInput();
            Animate(1);
        }

        /// <summary>
        /// The Animate(-1) here must balance the Animate(1) from PauseSession. Calling this method
        /// without a prior pause drives animate below zero, and CanIMatch and CanISearchSolutions
        /// then stay false.
        /// </summary>
        public void ContinueSession()
        {
            isPlaying = true;
            FieldCamera.Instance.ShowField(() =>
            {
                Animate(-1);
            });
            ControlAssistant.Instance.UnlockInput();
            LevelLoadController.Instance.HUDGetter.HideAlice();
            LevelLoadController.Instance.HUDGetter.HideAlice(false);
            LevelLoadController.Instance.HUDGetter.HideInventory();
            LevelLoadController.Instance.HUDGetter.ShowHUD();
            // Counts the resume as an event so a new hint or shuffle check may run afterward.
            EventCount++;
        }

        public void EndSession()
        {
            isPlaying = false;
            ControlAssistant.Instance.LockInput();
            FieldAssistant.Instance.RemoveField();

            SoftReset();
        }

        /// <summary>
        /// Stops auto-matching and both coroutines but leaves _update and the updater in place, so
        /// per-frame updates continue until DeInitialize.
        /// </summary>
        public void FinishLevel()
        {
            _updateMatching = false;
            isPlaying = false;
            ControlAssistant.Instance.LockInput();
            LevelLoadController.Instance.HUDGetter.UpdateSelectedBoosterPanel();
            StopAllCoroutines();
        }

        /// <summary>
        /// Animation may start only when nothing is falling or matching.
        /// </summary>
        public bool CanIAnimate()
        {
            return gravity == 0 && matching == 0;
        }

        public bool CanIMatch()
        {
            return animate == 0 && gravity == 0;
        }

        public bool CanISearchSolutions()
        {
            return animate == 0 && !shuffling && !AnimationAssistant.Instance.swaping;
        }

        /// <summary>
        /// Gravity that is already running (gravity &gt; 0) may continue while chips animate or
        /// match. New gravity waits until both are idle.
        /// </summary>
        public bool CanIGravity()
        {
            return (animate == 0 && matching == 0) || gravity > 0;
        }

        /// <summary>
        /// Unlike CanIGravity, this check also waits for the waiting counter, which a shuffle holds
        /// at nonzero.
        /// </summary>
        public bool CanISolveGravity()
        {
            return waiting == 0 && animate == 0 && matching == 0;
        }

        public bool CanIWait()
        {
            return animate == 0 && matching == 0 && gravity == 0;
        }

        /// <summary>
        /// Adds processing to the idle test, so a level finishes only when all four counters are
        /// zero.
        /// </summary>
        public bool CanIFinish()
        {
            return animate == 0 && matching == 0 && gravity == 0 && processing == 0;
        }


        /// <summary>
        /// The first pass tries each pair (x, y) and (x + 1, y), so x stops at width - 2. The
        /// second pass tries (x, y) and (x, y + 1). Cells with equal entries in the chips array,
        /// such as two empty cells, are skipped, and UpdateChips runs first so that array matches
        /// the field.
        /// </summary>
        internal List<Move> FindMoves()
        {
            List<Move> details = new List<Move>();

            Match3Field m3Field = GameManager.Match3Module.FieldManager.Match3Field;
            m3Field.UpdateChips();
            int w = m3Field.width;
            int h = m3Field.height;
            for (int x = 0; x < w - 1; ++x)
            {
                for (int y = 0; y < h; ++y)
                {
                    if (!m3Field.ContainsSlot(x, y))
                        continue;
                    if (!m3Field.ContainsSlot(x + 1, y))
                        continue;
                    if (m3Field.chips[x, y] == m3Field.chips[x + 1, y])
                        continue;
                    var move = new Move(x, y, x + 1, y);
                    if (AnalizMove(move, m3Field))
                    {
                        details.Add(move);
                    }
                }
            }

            for (int x = 0; x < w; ++x)
            {
                for (int y = 0; y < h - 1; ++y)
                {
                    if (!m3Field.ContainsSlot(x, y))
                        continue;
                    if (!m3Field.ContainsSlot(x, y + 1))
                        continue;
                    if (m3Field.chips[x, y] == m3Field.chips[x, y + 1])
                        continue;
                    var move = new Move(x, y, x, y + 1);
                    if (AnalizMove(move, m3Field))
                    {
                        details.Add(move);
                    }
                }
            }

            return details;
        }

        /// <summary>
        /// Swaps the two chips' ids, analyses both slots, then swaps back; the second AnalizSwap
        /// call with the same arguments undoes the first. If the from slot scores potencial 3 and
        /// the to slot 5, the to result is kept, and on a tie the from result stays.
        /// </summary>
        private bool AnalizMove(Move move, Match3Field m3Field)
        {
            var f = m3Field.GetSlot(move.fromX, move.fromY);
            var t = m3Field.GetSlot(move.toX, move.toY);
            AnalizSwap(move, f, t);

            var s = f.MatchAnaliz(m3Field);
            if (s != null && !s.waiting)
            {
                move.solution = s;
            }
            s = t.MatchAnaliz(m3Field);
            if (s != null && !s.waiting)
            {
                if (move.solution == null || move.solution.potencial < s.potencial)
                {
                    move.solution = s;
                }
            }

            AnalizSwap(move, f, t);

            return move.solution != null;
        }

        /// <summary>
        /// A single waiting result empties the whole list and stops the scan, so nothing is
        /// auto-matched while any part of the field is still settling.
        /// </summary>
        private List<Solution> FindSolutions()
        {
            _solutions.Clear();
            Solution s;
            var m3Field = GameManager.Match3Module.FieldManager.Match3Field;
            var slotList = m3Field.allSlots;
            for (int i = 0, count = slotList.Count; i < count; ++i)
            {
                s = slotList[i].MatchAnaliz(m3Field);
                if (s != null)
                {
                    if (s.waiting)
                    {
                        _solutions.Clear();
                        break;
                    }
                    _solutions.Add(s);
                }
            }
            return _solutions;
        }

        /// <summary>
        /// Exchanges only Id and LockMatch, not the chip objects, so the board can be tested
        /// cheaply. Walls are checked on the from slot only, on the side facing the target. When
        /// any check fails, nothing changes, and a second call also changes nothing.
        /// </summary>
        private void AnalizSwap(Move move, Slot fSlot, Slot tSlot)
        {
            Chip fChip = fSlot.GetChild<Chip>();
            Chip tChip = tSlot.GetChild<Chip>();

            if (!fChip || !tChip) return;
            if (fChip.LockSwap || tChip.LockSwap) return;
            if (fSlot.locked || tSlot.locked) return;
            if (fSlot.LockSwap || tSlot.LockSwap) return;
            if (move.fromX > move.toX && fSlot.GetWall(Side.Left)) return;
            if (move.fromX < move.toX && fSlot.GetWall(Side.Right)) return;
            if (move.fromY > move.toY && fSlot.GetWall(Side.Bottom)) return;
            if (move.fromY < move.toY && fSlot.GetWall(Side.Top)) return;

            int id = fChip.Id;

            bool lockMatch = fChip.LockMatch;
            fChip.Id = tChip.Id;
            tChip.Id = id;
            fChip.LockMatch = tChip.LockMatch;
            tChip.LockMatch = lockMatch;
        }

        /// <summary>
        /// Adds the origin to the solution's own slots list, so the chip list covers every cell of
        /// the match, origin last. The passed solution is changed by this step.
        /// </summary>
        public void MatchSolution(Solution solution)
        {
            EventCount++;
            solution.slots.Add(new Vector2Int(solution.x, solution.y));
            List<Chip> chips = new List<Chip>();
            var field = GameManager.Match3Module.FieldManager.Match3Field;
            for (int i = 0; i < solution.slots.Count; ++i)
            {
                chips.Add(field.GetSlot(
                    solution.slots[i].x, solution.slots[i].y).GetChild<Chip>());
            }
            CheckMatch(solution, chips);
        }


        /// <summary>
        /// Used when a match is only a horizontal or only a vertical line: it drops one chip that
        /// is off that line. With chip Y values 5, 5, 5, 6, the break is at i = 2, and since
        /// chips[0].Y differs from the last chip, index 3 is removed. With 6, 5, 5, 5, index 0 is
        /// removed. Only the last break found counts.
        /// </summary>
        public void CheckForLTiles(Solution sol, List<Chip> chips)
        {
            if (sol.h && !sol.v)
            {
                int indexToRemove = -1;
                for (int i = 0; i < chips.Count - 1; ++i)
                {
                    if (chips[i].Y != chips[i + 1].Y)
                    {
                        indexToRemove = i;

                        if (i + 1 == chips.Count - 1 && chips[0].Y != chips[i + 1].Y)
                        {
                            indexToRemove = chips.Count - 1;
                        }
                    }
                }

                if (indexToRemove > -1)
                {
                    chips.RemoveAt(indexToRemove);
                }
            }
            else if (sol.v && !sol.h)
            {
                int indexToRemove = -1;
                for (int i = 0; i < chips.Count - 1; ++i)
                {
                    if (chips[i].X != chips[i + 1].X)
                    {
                        indexToRemove = i;

                        if (i + 1 == chips.Count - 1 && chips[0].X != chips[i + 1].X)
                        {
                            indexToRemove = chips.Count - 1;
                        }
                    }
                }

                if (indexToRemove > -1)
                {
                    chips.RemoveAt(indexToRemove);
                }
            }
        }


        public int GetMovementID()
        {
            return ++_lastMovementId;
        }
        /// <summary>
        /// Without bomb matching, only a line of three or more is sent as a plain match (type -1).
        /// Otherwise, a match of more than three chips puts its bonus at the chip with the highest
        /// movementID; if none exceeds -1, x and y stay -1.
        /// </summary>
        private void CheckMatch(Solution solution, List<Chip> chips)
        {
            if (!canMatchBombs)
            {
                if (solution.rH + solution.lH > 1 || solution.tV + solution.bV > 1)
                {
                    AnimationAssistant.Instance.OnMatch(chips, -1, 0, 0);
                }
                GetMovementID();
                return;
            }

            if (chips.Count > 3)
            {
                int x = -1;
                int y = -1;
                int movementID = -1;

                for (int i = 0; i < chips.Count; ++i)
                {
                    if (chips[i].movementID > movementID)
                    {
                        movementID = chips[i].movementID;
                        x = chips[i].parentSlot.x;
                        y = chips[i].parentSlot.y;
                    }
                }

                // For 4 or 5 chips (type 0 or 1), a horizontal arm plus a vertical arm with the
                // diagonal between them on the same side counts as a corner shape and takes the
                // flagged call.
                if (chips.Count < 6)
                {
                    int type = chips.Count <= 4 ? 0 : 1;

                    if (solution.rH > 0)
                    {
                        if (solution.tV > 0 && solution.diagTR > 0)
                        {
                            AnimationAssistant.Instance.OnMatch(chips, type, x, y, true);
                            return;
                        }
                        if (solution.bV > 0 && solution.diagBR > 0)
                        {
                            AnimationAssistant.Instance.OnMatch(chips, type, x, y, true);
                            return;
                        }
                    }
                    if (solution.lH > 0)
                    {
                        if (solution.tV > 0 && solution.diagTL > 0)
                        {
                            AnimationAssistant.Instance.OnMatch(chips, type, x, y, true);
                            return;
                        }
                        if (solution.bV > 0 && solution.diagBL > 0)
                        {
                            AnimationAssistant.Instance.OnMatch(chips, type, x, y, true);
                            return;
                        }
                    }
                }

                // After trimming an off-line chip, the bonus type is Count - 4, so 4 chips give 0,
                // 5 give 1 and 6 give 2. If trimming leaves three chips, or no AnimationAssistant
                // exists, the code falls through to the plain-line path below.
                CheckForLTiles(solution, chips);

                if (chips.Count > 3 && AnimationAssistant.HasInstance)
                {
                    AnimationAssistant.Instance.OnMatch(chips, chips.Count - 4, x, y);
                    return;
                }
            }

            // A plain match needs an arm total above one in either direction, meaning three in a
            // line. Without that, no match call is made, but the movement id still advances.
            if (solution.rH + solution.lH > 1 || solution.tV + solution.bV > 1)
            {
                AnimationAssistant.Instance.OnMatch(chips, -1, 0, 0);
            }

            GetMovementID();
        }

        #region Shuffle

        /// <summary>
        /// Runs one check on the starting board without the popup, then repeats the check each time
        /// the CanIWait wait ends and the waiting counter is back at zero.
        /// </summary>
        IEnumerator ShuffleRoutine()
        {
            int shuffleOrder = 0;
            float delay = 1f;
            var wait_1s = new WaitWhile(CanIWait, delay);
            yield return StartShuffleRoutine();
            while (true)
            {
                yield return wait_1s;

                while (waiting > 0)
                {
                    yield return 0;
                }

                // Shuffles only when new events happened since the last attempt and play is
                // active, so a stuck board gets one attempt per event rather than one per second.
                if ((EventCount > shuffleOrder) && isPlaying)
                {
                    shuffleOrder = EventCount;
                    TryShuffle();
                }
            }
        }

        private IEnumerator StartShuffleRoutine()
        {
            yield return new WaitWhile(CanIWait, 0f);

            while (waiting > 0)
            {
                yield return 0;
            }

            TryShuffle(false, false);
        }

        /// <summary>
        /// The move list found here is filtered by CanMakeShuffle and passed into Shuffle. No
        /// shuffle happens with no moves left or on a completed level.
        /// </summary>
        private void TryShuffle(bool force = false, bool showText = true)
        {
            if (MovesCount <= 0)
            {
                return;
            }

            var moves = FindMoves();

            if (CanMakeShuffle(force, moves) == false)
            {
                return;
            }

            if (logic.IsComplete)
            {
                return;
            }

            StartCoroutine(Shuffle(showText, moves));
        }

        /// <summary>
        /// Removes null and solution-less entries from the passed list in place. Any remaining move
        /// blocks the shuffle unless forced. Even when forced, a free bomb or a rainbow with a
        /// swappable neighbour blocks it, since the player can still act.
        /// </summary>
        private bool CanMakeShuffle(bool force, List<Move> moves)
        {
            for (int i = moves.Count - 1; i >= 0; --i)
            {
                if (moves[i] == null || moves[i].solution == null)
                {
                    moves.RemoveAt(i);
                }
            }

            if ((moves.Count > 0) && (force == false))
            {
                return false;
            }

            var bombs = GameManager.Match3Module.FieldManager.Match3Field.GetChips<Bomb>();

            foreach (var bomb in bombs)
            {
                if (bomb && bomb.parentSlot && !bomb.parentSlot.locked && !bomb.LockSwap)
                {
                    return false;
                }
            }

            var rainbows = GameManager.Match3Module.FieldManager.Match3Field.GetChips<Rainbow>();

            foreach (var rainbow in rainbows)
            {
                if (rainbow && rainbow.parentSlot && !rainbow.LockSwap
                    && IsRainbowCanSwap(rainbow.parentSlot))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when at least one of the four neighbours would accept a swap; the sides are checked
        /// in the order top, bottom, left, right.
        /// </summary>
        public bool IsRainbowCanSwap(Slot slot)
        {
            if (CanRainbowMakeSwap(slot, Side.Top))
            {
                return true;
            }

            if (CanRainbowMakeSwap(slot, Side.Bottom))
            {
                return true;
            }

            if (CanRainbowMakeSwap(slot, Side.Left))
            {
                return true;
            }

            if (CanRainbowMakeSwap(slot, Side.Right))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The neighbour must exist and not be swap-locked, there must be no wall on this slot's
        /// side, and its chip must be present, not currently matching and not Juice.
        /// </summary>
        private bool CanRainbowMakeSwap(Slot slot, Side side)
        {
            var sideSlot = slot[side];

            if (sideSlot && !sideSlot.LockSwap && !slot.GetWall(side))
            {
                var chip = sideSlot.GetChild<Chip>();
                if (chip && !chip.matching && !(chip is Juice))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Raising shuffling and waiting pauses hint display, solution search, gravity solving and
        /// the shuffle routine itself, and input is locked. The same gates are released in reverse
        /// at the end.
        /// </summary>
        IEnumerator Shuffle(bool showText, List<Move> moves)
        {
            shuffling = true;
            isPlaying = false;
            Waiting(1);
            ControlAssistant.Instance.LockInput();
            StopHintsAnim();

            var hudController = LevelLoadController.Instance.HUDGetter;
            if (showText)
            {
                hudController.ShowShufflePopup();
                yield return new WaitForSeconds(1f);
                AudioAssistant.Instance.Shot("Shuffle");
            }
            // Only berries that can be moved and replaced take part; everything else keeps its
            // place.
            var shuffleChips = GameManager.Match3Module.FieldManager.Match3Field.GetChips<Berry>().FindAll(x => AllowedShuffleChipPredicate(x));

            // Without at least three chips of one id, no order can form a match, so the level is
            // reloaded at once.
            if (IsTilesEnoughForShuffle(shuffleChips) == false)
            {
                ResetLevelWhenCantShuffle();
                yield break;
            }

            var count = 0;
            int maxShuffleTryCount = 30;
            var randomizer = Randomizing.RandomProvider.Current.GetRandom(0);
            // Entered with an empty list when not forced. Each pass reorders ids, waits a frame
            // and searches again, and a result is kept only when moves exist and no match is ready
            // to fire.
            while (moves.Count < 1)
            {
                EventCount++;

                var rand = 0;
                for (var i = 0; i < shuffleChips.Count; i++)
                {
                    rand = randomizer.Range(0, i - 1);
                    AnimationAssistant.Instance.SwapTwoItemNowForShuffle(shuffleChips[i], shuffleChips[rand]);
                }

                yield return 0;

                var list = FindMoves();
                for (var i = list.Count - 1; i >= 0; --i)
                {
                    if (list[i] == null || list[i].solution == null)
                    {
                        list.RemoveAt(i);
                    }
                }
                moves = list;

                var solutions = FindSolutions();
                // A pass that creates a ready-made match is thrown away by emptying the moves,
                // which keeps the loop going.
                if (solutions.Count > 0)
                {
                    moves.Clear();
                }

                // Because count is raised before the test, a result is kept only if found within
                // the first 30 passes; the 31st pass ends in a reload whatever it finds.
                if (++count > maxShuffleTryCount)
                {
                    ResetLevelWhenCantShuffle();
                    yield break;
                }

                yield return 0;
            }

            // The chips tween toward their slots and fade out; 0.3 s later they fade in, and 0.2 s
            // after that they are snapped to their slot's local origin, ending the 0.5 s tween.
            foreach (var chip in shuffleChips)
            {
                if (chip != null)
                {
                    chip.transform.DOMove(chip.parentSlot.transform.position, 0.5f).SetEase(Ease.InOutQuad);
                    chip.PlayAnimation("FadeOut");
                }
            }

            yield return new WaitForSeconds(0.3f);
            foreach (var chip in shuffleChips)
            {
                if (chip != null)
                {
                    chip.PlayAnimation("FadeIn");
                }
            }
            yield return new WaitForSeconds(0.2f);
            var zeroVector = Vector3.zero;
            foreach (var chip in shuffleChips)
            {
                if (chip != null)
                {
                    chip.transform.localPosition = zeroVector;
                    chip.PlayIdleAnimation();
                }
            }

            if (showText)
            {
                hudController.HideShufflePopup();
                yield return new WaitForSeconds(0.5f);
            }

            Waiting(-1);
            shuffling = false;
            isPlaying = true;
            ControlAssistant.Instance.UnlockInput();
        }

        /// <summary>
        /// Releases the wait held by Shuffle and tears the session down before reloading the
        /// current level. The gravity count read before teardown is added back afterward, and the
        /// play state and input are restored here because this path skips Shuffle's own ending.
        /// </summary>
        private void ResetLevelWhenCantShuffle()
        {
            LevelLoadController.Instance.HUDGetter.HideShufflePopup();
            Waiting(-1);
            var g = gravity;
            FinishLevel();
            EndSession();
            LevelLoadController.Instance.LoadCurrLevel();
            FieldCamera.Instance.ShowField();
            gravity += g;
            shuffling = false;
            isPlaying = true;
            ControlAssistant.Instance.UnlockInput();
        }

        private bool AllowedShuffleChipPredicate(Berry x)
        {
            return x.parentSlot && !x.parentSlot.locked && !x.parentSlot.LockReplace && !x.LockReplace && !x.LockSwap && x.CanInteract();
        }

        /// <summary>
        /// Counts chips per id and passes when any id reaches three. Ids 1, 1, 2, 1 pass with three
        /// 1s; 1, 1, 2, 2 fail.
        /// </summary>
        private bool IsTilesEnoughForShuffle(List<Berry> tiles)
        {
            var countListById = new Dictionary<int, int>();

            int tile;

            int minEqualTilesInRowCountForMatch = 3;

            for (var i = 0; i < tiles.Count; i++)
            {
                tile = tiles[i].Id;

                if (countListById.ContainsKey(tile))
                {
                    countListById[tile]++;
                }
                else
                {
                    countListById.Add(tile, 1);
                }
            }

            foreach (var item in countListById)
            {
                if (item.Value >= minEqualTilesInRowCountForMatch)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
        #region Update Solutions

        void Update()
        {
            if (_update)
            {
                _updater.Update();
            }
        }

        /// <summary>
        /// Matches the solution with the highest potencial. The scan starts from the first
        /// solution, so with potencials 3, 5, 5 the first 5 wins. The search runs only while
        /// auto-matching is on and nothing is animating, shuffling or swapping.
        /// </summary>
        public void OnAutoMatchUpdate()
        {
            if (_updateMatching && CanISearchSolutions())
            {
                _solutions = FindSolutions();

                if (0 < _solutions.Count)
                {
                    _bestSolution = _solutions[0];
                    for (var i = 0; i < _solutions.Count; ++i)
                    {
                        _solution = _solutions[i];

                        if (_bestSolution.potencial < _solution.potencial)
                        {
                            _bestSolution = _solution;
                        }
                    }

                    MatchSolution(_bestSolution);
                }
            }
        }

        #endregion

        #region ShowHint

        /// <summary>
        /// While hints are off or a shuffle runs, it checks again each frame. Otherwise it waits on
        /// CanIWait with a five-second delay and shows a hint only if EventCount has grown since
        /// the last hint.
        /// </summary>
        IEnumerator ShowingHintRoutine()
        {
            int hintOrder = 0;
            float delay = 5f;

            var wait_5s = new WaitWhile(CanIWait, delay);

            while (true)
            {
                if (showHint && !shuffling)
                {
                    yield return wait_5s;

                    if (EventCount > hintOrder)
                    {
                        hintOrder = EventCount;
                        ShowHint();
                    }

                    continue;
                }

                yield return null;
            }
        }

        /// <summary>
        /// With no move, it flashes a random free bomb, or failing that a random rainbow that can
        /// swap, or nothing. Otherwise a random move with potencial above 3 is preferred over any
        /// other move.
        /// </summary>
        private void ShowHint()
        {
            var moves = FindMoves();
            var field = GameManager.Match3Module.FieldManager.Match3Field;

            for (int i = moves.Count - 1; i >= 0; --i)
            {
                if (moves[i] == null || moves[i].solution == null)
                {
                    moves.RemoveAt(i);
                }
            }

            if (moves.Count == 0)
            {
                var bombs = field.GetChips<Bomb>().FindAll(a => !a.LockSwap);

                if (bombs != null && bombs.Count > 0)
                {
                    _hintedChips.Clear();
                    int rand = UnityEngine.Random.Range(0, bombs.Count);
                    bombs[rand].Flashing(EventCount);
                    _hintedChips.Add(bombs[rand]);
                    return;
                }

                var rainbows = field.GetChips<Rainbow>().FindAll(a => !a.LockSwap
                    && IsRainbowCanSwap(a.parentSlot));

                if (rainbows != null && rainbows.Count > 0)
                {
                    _hintedChips.Clear();
                    int rand = UnityEngine.Random.Range(0, rainbows.Count);
                    rainbows[rand].Flashing(EventCount);
                    _hintedChips.Add(rainbows[rand]);
                    return;
                }

                return;
            }

            var potentialMoves = moves.FindAll(a => a.solution.potencial > 3);
            Move bestMove;

            if (potentialMoves != null && potentialMoves.Count > 0)
            {
                bestMove = potentialMoves[UnityEngine.Random.Range(0, potentialMoves.Count)];
            }
            else
            {
                bestMove = moves[UnityEngine.Random.Range(0, moves.Count)];
            }

            if (bestMove.solution == null)
            {
                Debug.Log("[SessionAssistant.ShowHint] : bestMove.solution == null");
                return;
            }

            _hintedChips.Clear();

            // The solution was computed on swapped ids, so the chip now at the origin is the one
            // that will move away. The origin is skipped in both line loops, and the moving chip
            // is flashed below instead.
            if (bestMove.solution.h)
            {
                for (int i = bestMove.solution.x - bestMove.solution.lH;
                     i <= bestMove.solution.x + bestMove.solution.rH;
                     ++i)
                {
                    if (i != bestMove.solution.x)
                    {
                        Chip c = field.GetSlot(i, bestMove.solution.y).GetChild<Chip>();
                        c.Flashing(EventCount);
                        _hintedChips.Add(c);
                    }
                }
            }

            if (bestMove.solution.v)
            {
                for (int i = bestMove.solution.y - bestMove.solution.bV;
                     i <= bestMove.solution.y + bestMove.solution.tV;
                     ++i)
                {
                    if (i != bestMove.solution.y)
                    {
                        Chip c = field.GetSlot(bestMove.solution.x, i).GetChild<Chip>();
                        c.Flashing(EventCount);
                        _hintedChips.Add(c);
                    }
                }
            }

            // Of from and to, the slot that is not the origin holds the chip that will move into
            // the line, and that chip is flashed.
            if (bestMove.fromX != bestMove.solution.x || bestMove.fromY != bestMove.solution.y)
            {
                Chip c = field.GetSlot(bestMove.fromX, bestMove.fromY).GetChild<Chip>();
                if (c)
                {
                    c.Flashing(EventCount);
                    _hintedChips.Add(c);
                }
            }
            if (bestMove.toX != bestMove.solution.x || bestMove.toY != bestMove.solution.y)
            {
                Chip c = field.GetSlot(bestMove.toX, bestMove.toY).GetChild<Chip>();
                if (c)
                {
                    c.Flashing(EventCount);
                    _hintedChips.Add(c);
                }
            }
        }

        /// <summary>
        /// Raising EventCount afterward lets the hint routine show a fresh hint on its next cycle.
        /// </summary>
        internal void StopHintsAnim()
        {
            for (int i = 0; i < _hintedChips.Count; i++)
            {
                _hintedChips[i].StopFlashingAnim();
                _hintedChips[i].PlayAnimation("Idle");
            }
            _hintedChips.Clear();
            EventCount++;
        }

        #endregion

        #region Value using

        public void CanMatchingBombs(bool status)
        {
            canMatchBombs = status;
        }

        /// <summary>
        /// Callers pass +1 when work starts and -1 when it ends. These adders do no range checks,
        /// so an extra -1 drives the counter negative, and the CanI checks treat that as busy.
        /// </summary>
        public void Matching(int addValue)
        {
            matching += addValue;
        }

        public void Animate(int addValue)
        {
            animate += addValue;
        }

        public void Gravity(int addValue)
        {
            gravity += addValue;
        }

        public void Waiting(int addValue)
        {
            waiting += addValue;
        }
        #endregion
    }
}
