using System;
using System.Collections.Generic;
using Assets.Scripts.Quests;
using UnityEngine;

namespace Assets.Scripts.Cutscene
{
    /// <summary>
    /// Plays cutscenes one after another. A cutscene is the prefab Resources/Cutscenes/name; its
    /// steps are its CutsceneStep components, run in order. When a quest's cutscene ends the quest
    /// is complete and GameController is told.
    /// </summary>
    public class ActionManager : MonoSingleton<ActionManager>
    {
        public const string CUTSCENES_PATH = "Cutscenes/";

        private readonly Queue<KeyValuePair<string, Quest>> _queue = new Queue<KeyValuePair<string, Quest>>();

        private readonly Queue<KeyValuePair<Action, Action<Quest>>> _callbacks = new Queue<KeyValuePair<Action, Action<Quest>>>();

        private Action _onFinish;

        private CutsceneStep[] _steps;

        private int _step;

        private bool _begun;

        private Quest _quest;

        private bool _paused;

        public bool IsRunning
        {
            get { return _steps != null; }
        }

        /// <summary>
        /// Set while the garden is covered (match-3); zero quests do not start then.
        /// </summary>
        public bool IsCutSceneOpen { get; set; }

        /// <summary>
        /// Queued behind a cutscene already playing. A missing cutscene has no steps and ends on the
        /// next update. onStart runs when it starts, onFinish when it ends (not when it is stopped).
        /// </summary>
        public void TryPlayCutscene(string cutsceneName, Quest quest, Action onFinish = null, Action<Quest> onStart = null)
        {
            _queue.Enqueue(new KeyValuePair<string, Quest>(cutsceneName, quest));
            _callbacks.Enqueue(new KeyValuePair<Action, Action<Quest>>(onFinish, onStart));
            if (_steps == null)
            {
                Next();
            }
        }

        /// <summary>
        /// While paused no step advances.
        /// </summary>
        public void Pause(bool pause)
        {
            _paused = pause;
        }

        /// <summary>
        /// Drops the current and queued cutscenes without completing their quests, which become
        /// available again; forceFinish first ends the current one's remaining steps.
        /// </summary>
        public void Stop(bool forceFinish)
        {
            if (forceFinish && _steps != null)
            {
                for (; _step < _steps.Length; _step++)
                {
                    _steps[_step].ForceFinish();
                }
            }
            Release(_quest);
            foreach (KeyValuePair<string, Quest> queued in _queue)
            {
                Release(queued.Value);
            }
            _queue.Clear();
            _callbacks.Clear();
            _onFinish = null;
            _steps = null;
            _quest = null;
        }

        /// <summary>
        /// Ends every remaining step of the current and queued cutscenes now, completing their quests.
        /// </summary>
        public void PassAllStagesImmediately()
        {
            while (_steps != null)
            {
                for (; _step < _steps.Length; _step++)
                {
                    _steps[_step].ForceFinish();
                }
                Finish();
            }
        }

        private void Update()
        {
            while (_steps != null && !_paused)
            {
                if (_step >= _steps.Length)
                {
                    Finish();
                    continue;
                }
                CutsceneStep step = _steps[_step];
                if (!_begun)
                {
                    _begun = true;
                    step.IsDone = false;
                    step.Begin();
                }
                if (!step.IsDone)
                {
                    step.Tick();
                }
                if (!step.IsDone)
                {
                    return;
                }
                _step++;
                _begun = false;
            }
        }

        private void Next()
        {
            if (_queue.Count == 0)
            {
                return;
            }
            KeyValuePair<string, Quest> next = _queue.Dequeue();
            _quest = next.Value;
            _steps = string.IsNullOrEmpty(next.Key) ? new CutsceneStep[0] : Resources.Load<GameObject>(CUTSCENES_PATH + next.Key).GetComponents<CutsceneStep>();
            _step = 0;
            _begun = false;
            KeyValuePair<Action, Action<Quest>> callbacks = _callbacks.Dequeue();
            _onFinish = callbacks.Key;
            callbacks.Value?.Invoke(_quest);
        }

        private void Finish()
        {
            Quest quest = _quest;
            Action onFinish = _onFinish;
            _steps = null;
            _quest = null;
            _onFinish = null;
            onFinish?.Invoke();
            if (quest != null)
            {
                quest.Status = Quest.State.Complete;
                GameController.Instance.QuestCompleted(quest);
            }
            // A cutscene asked for while completing the quest may already have started.
            if (_steps == null)
            {
                Next();
            }
        }

        private static void Release(Quest quest)
        {
            if (quest != null && quest.Status == Quest.State.InProgress)
            {
                quest.Status = Quest.State.Available;
            }
        }
    }
}
