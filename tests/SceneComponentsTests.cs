/*
 * Drives scene components through EngineLoop frames and checks what each does over time: animation
 * events reaching a handler, props toggled around an animator state, camera colours following a
 * quest, wheel speed, chess moves, darts, particles, a soccer ball, a trigger-zone tween and an
 * audio listener across a scene load, plus two vector and flag helpers. Most facts reset the game
 * with TestGame.Clear or TestGame.Start, build objects from new GameObjects or Resources prefabs,
 * and then advance time with EngineLoop.Frame, Frames or Until. Timing checks use InRange windows
 * because time only moves in whole frames.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Quests;
using CharacterSystem;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneComponentsTests
{
    /// <summary>
    /// Stands for the scene's own script that takes the animation events: no class in src/ implements
    /// IAnimatorEventHandler, the scene names it.
    /// </summary>
    private class Handler : MonoBehaviour, IAnimatorEventHandler
    {
        /// <summary>
        /// Every name passed to OnAnimEvent, in arrival order, so a fact can assert exactly which
        /// events got through.
        /// </summary>
        public List<string> events = new List<string>();

        public void OnAnimEvent(string eventName)
        {
            events.Add(eventName);
        }
    }

    /// <summary>
    /// Builds an event at the given clip time in seconds; functionName is the method the event
    /// calls on the object, and stringParameter, null when omitted, is its argument.
    /// </summary>
    private static AnimationEvent At(float time, string function, string parameter = null)
    {
        return new AnimationEvent { time = time, functionName = function, stringParameter = parameter };
    }

    /// <summary>The object's animator (added if missing) plays a state of the given clip events.</summary>
    private static Animator Play(GameObject go, string state, params AnimationEvent[] events)
    {
        // Reuses an Animator already on the object rather than adding a second one.
        Animator animator = go.GetComponent<Animator>() ?? go.AddComponent<Animator>();
        // Registers a one-second state with no state behaviours and the given events, then makes
        // it the playing state.
        animator.AddState(state, 1f, null, events);
        animator.Play(state);
        return animator;
    }

    private static Transform Child(GameObject parent, string name, Vector3 position = default(Vector3))
    {
        var child = new GameObject(name);
        // The position is set after parenting and is a world position; since the facts leave
        // parents at the origin, it equals the local position they later read.
        child.transform.SetParent(parent.transform);
        child.transform.position = position;
        return child.transform;
    }

    [Fact]
    public void AnimatorEventControllerHandsEventsToItsHandlerOnceStarted()
    {
        TestGame.Clear();
        AnimatorEventController bird = Object.Instantiate(Resources.Load<AnimatorEventController>("Bird"));
        // The handler goes on a child the prefab already holds under that name; if the prefab
        // lacks it, Find returns null and this line throws.
        Handler handler = bird.transform.Find("_animatorGameObjectEventHandler").gameObject.AddComponent<Handler>();
        // One event at the clip's very start and one half a second in, to tell events before the
        // controller has started from those after.
        Play(bird.gameObject, "Fly", At(0f, "OnAnimEvent", "early"), At(0.5f, "OnAnimEvent", "flap"));

        EngineLoop.Frames(20);
        // The event at time 0 fires in the first frame and is expected to be dropped, which leaves
        // only flap.
        Assert.Equal(new[] { "flap" }, handler.events);
    }

    [Fact]
    public void CallEventMultTogglesPropsOnEnterAfterTheClipAndOnExitWithTheirDelays()
    {
        TestGame.Clear();
        InvokeHelper.CreateInstance(true);
        var alice = new GameObject("Alice");
        // This bool name matches the animator bool set below, which is expected to be cleared once
        // the can is put away.
        alice.AddComponent<CharacterAnimController>().boolParameter = "Water";
        GameObject can = Child(alice, "Can").gameObject, hat = Child(alice, "Hat").gameObject;
        // Both props start hidden, so each activation seen later comes from the behaviour.
        can.SetActive(false);
        hat.SetActive(false);
        // The activator lists the props whose names the entries below give as AnimationObjectName.
        alice.AddComponent<AnimationObjectsActivator>().AnimationObjects.AddRange(new[] { can, hat });
        alice.AddComponent<CharacterAnimatorController>();
        var calls = ScriptableObject.CreateInstance<CallEventMult>();
        // Four entries: Can shows on enter at once; Hat shows on enter after 0.5 s; Can hides 0.5
        // s after the 2 s clip ends, so 2.5 s after entering; Hat hides on exit with no delay.
        calls.ObjectActivationList.AddRange(new[]
        {
            new ObjectActivationData { AnimationObjectName = "Can", Activate = true, StateTransitionType = StateTransitionType.OnStateEnter },
            new ObjectActivationData { AnimationObjectName = "Hat", Activate = true, StateTransitionType = StateTransitionType.OnStateEnter, Delay = 0.5f },
            new ObjectActivationData { AnimationObjectName = "Can", Activate = false, StateTransitionType = StateTransitionType.OnAnimationEnd, Delay = 0.5f },
            new ObjectActivationData { AnimationObjectName = "Hat", Activate = false, StateTransitionType = StateTransitionType.OnStateExit }
        });
        var animator = alice.AddComponent<Animator>();
        animator.SetBool("Water", true);
        // The behaviour is attached to this 2 s state, so its enter, end and exit callbacks time
        // the toggles.
        animator.AddState("Watering", 2f, new StateMachineBehaviour[] { calls });
        animator.Play("Watering");

        EngineLoop.Frame();
        // Marks the frame the state was entered; the later windows are measured from it.
        float entered = Time.time;
        Assert.True(can.activeSelf);
        Assert.False(hat.activeSelf);
        EngineLoop.Until(() => hat.activeSelf, 30);
        // The 0.5 s delay, with up to 0.05 s of slack for the frame on which it lands.
        Assert.InRange(Time.time - entered, 0.5f, 0.55f);
        // The can goes the clip's length plus its delay after entering; putting it away ends the pose.
        EngineLoop.Until(() => !can.activeSelf, 90);
        Assert.InRange(Time.time - entered, 2.5f, 2.55f);
        Assert.False(animator.GetBool("Water"));
        Assert.True(hat.activeSelf);
        // Leaving Watering for another state runs the OnStateExit entry, which hides the hat by
        // the next frame.
        animator.Play("Idle");
        EngineLoop.Frame();
        Assert.False(hat.activeSelf);
    }

    [Fact]
    public void CameraBackgroundFollowsItsQuestAndStaysUntilTheQuestIsFound()
    {
        // Start rather than Clear, because this fact needs QuestSystem and its quests loaded.
        TestGame.Start();
        var cameras = new List<Camera>();
        foreach (string quest in new[] { "L1D1Q2Fountain", "NoSuchQuest" })
        {
            var go = new GameObject("Camera");
            // The object stays inactive while the component is added, so its fields are filled
            // from JSON before it wakes and reads them.
            go.SetActive(false);
            cameras.Add(go.AddComponent<Camera>());
            // White for a complete quest and black for an incomplete one; NoSuchQuest names no
            // quest at all.
            JsonUtility.FromJsonOverwrite("{\"questName\":\"" + quest + "\",\"completeQuestColor\":{\"r\":1,\"g\":1,\"b\":1,\"a\":1},\"unCompleteQuestColor\":{\"r\":0,\"g\":0,\"b\":0,\"a\":1}}", go.AddComponent<CameraBackgroundColor>());
            go.SetActive(true);
        }

        EngineLoop.Frame();
        Assert.Equal(Color.black, cameras[0].backgroundColor);
        QuestSystem.Instance.GetQuestByName("L1D1Q2Fountain").Status = Quest.State.Complete;
        EngineLoop.Frame();
        Assert.Equal(Color.white, cameras[0].backgroundColor);
        // default(Color) has zero alpha while Color.black has alpha 1, so this shows that the
        // camera with an unknown quest was never given either colour.
        Assert.Equal(default(Color), cameras[1].backgroundColor);
    }

    [Fact]
    public void CarWheelsTurnWithTheCarsSpeedScaled()
    {
        TestGame.Clear();
        CarWheelController car = Object.Instantiate(Resources.Load<CarWheelController>("Car"));
        // Names the animator float to read and the material property to write, with a factor of 2
        // applied between them.
        JsonUtility.FromJsonOverwrite("{\"_animatorPropertyName\":\"Speed\",\"_materialPropertyName\":\"_WheelSpeed\",\"_koef\":2}", car);
        Animator animator = car.GetComponentInChildren<Animator>();
        Renderer wheels = car.GetComponentInChildren<Renderer>();

        animator.SetFloat("Speed", 3f);
        EngineLoop.Frame();
        // Speed 3 times factor 2 gives the 6 written to the wheels' material.
        Assert.Equal(6f, wheels.material.GetFloat("_WheelSpeed"));
    }

    [Fact]
    public void ChessPlayerPlaysItsTwoMovesInTurnOverRandomFigures()
    {
        TestGame.Clear();
        ChessFigures set = Resources.Load<ChessFigures>("ChessFigures");
        // The loaded set gets two new child figures, Pawn and Rook, as the pool a shown figure is
        // picked from.
        set.figures = new[] { Child(set.gameObject, "Pawn").gameObject, Child(set.gameObject, "Rook").gameObject };
        var go = new GameObject("Chess player");
        ChessPlayer player = go.AddComponent<ChessPlayer>();
        var animator = go.AddComponent<Animator>();
        foreach (string move in new[] { "ChessMove1", "ChessMove2" })
        {
            // Both moves last 4 s: the piece is picked up 1 s in and put down 3 s in.
            animator.AddState(move, 4f, null, At(1f, "pickUpChess"), At(3f, "putChess"));
        }
        player.chess = set;
        player.hand = Child(go, "Hand", new Vector3(0f, 2f, 0f));
        player.startPos = new[] { Child(go, "Start1", new Vector3(-3f, 0f, 0f)), Child(go, "Start2", new Vector3(3f, 0f, 0f)) };
        // One start point and one square per move, so the first move goes from Start1 to Square1.
        player.positionShess = new[] { Child(go, "Square1", new Vector3(-1f, 0f, 1f)), Child(go, "Square2", new Vector3(1f, 0f, 1f)) };

        EngineLoop.Frames(2);
        // The second start's figures may be inactive, so includeInactive is passed to find them.
        ChessFigures first = player.startPos[0].GetComponentInChildren<ChessFigures>(), second = player.startPos[1].GetComponentInChildren<ChessFigures>(true);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("ChessMove1"));
        // Exactly one figure shows at the first start, since which one is random; none shows yet
        // at the second.
        Assert.Single(first.figures, f => f.activeSelf);
        Assert.DoesNotContain(second.figures, f => f.activeSelf);
        // These frames run past the 1 s pickUpChess event, after which the piece hangs from the
        // hand.
        EngineLoop.Frames(31);
        Assert.Same(player.hand, first.transform.parent);
        // putChess at 3 s reparents the piece to the move's square and places it on the square's
        // position.
        EngineLoop.Until(() => first.transform.parent == player.positionShess[0], 90);
        float put = Time.time;
        Assert.Equal(player.positionShess[0].position, first.transform.position);

        // The next move comes 6 s after the piece is put; the piece hides 10 s after.
        EngineLoop.Until(() => animator.GetCurrentAnimatorStateInfo(0).IsName("ChessMove2"), 300);
        Assert.InRange(Time.time - put, 6f, 6.1f);
        Assert.Single(second.figures, f => f.activeSelf);
        Assert.Single(first.figures, f => f.activeSelf);
        EngineLoop.Until(() => !first.figures.Any(f => f.activeSelf), 200);
        Assert.InRange(Time.time - put, 10f, 10.1f);
    }

    [Fact]
    public void DartIsThrownFromTheHandFliesToTheTargetAndGoesAfterEightSeconds()
    {
        TestGame.Clear();
        var go = new GameObject("Thrower");
        throwOnTarget thrower = go.AddComponent<throwOnTarget>();
        thrower.darts = Resources.Load<DartAnim>("Dart").gameObject;
        thrower.hand = Child(go, "Hand", new Vector3(0f, 1f, 0f));
        // The board is at hand height, so the direction from the hand at (0, 1, 0) is (6, 0, 8),
        // which has length 10.
        thrower.target = new[] { Child(go, "Board", new Vector3(6f, 1f, 8f)) };
        // InstDarts at 0.2 s creates the dart in the hand; TrowDarts at 0.5 s releases it.
        Play(go, "Throw", At(0.2f, "InstDarts"), At(0.5f, "TrowDarts"));

        EngineLoop.Frames(10);
        DartAnim dart = thrower.hand.GetComponentInChildren<DartAnim>();
        Assert.False(dart.flying);
        EngineLoop.Frames(10);
        Assert.True(dart.flying);
        // Once thrown, the dart is unparented so it flies in world space, with its trail on.
        Assert.Null(dart.transform.parent);
        Assert.True(dart.trail.activeSelf);
        // Its forward axis points along (6, 0, 8) / 10 = (0.6, 0, 0.8); Vector3 == tolerates a
        // tiny float difference.
        Assert.True(dart.transform.rotation * new Vector3(0f, 0f, 1f) == new Vector3(0.6f, 0f, 0.8f));
        EngineLoop.Until(() => !dart.flying, 30);
        Assert.Equal(thrower.target[0].position, dart.transform.position);
        Assert.False(dart.trail.activeSelf);
        float landed = Time.time;
        // A destroyed object compares equal to null through Unity's overloaded ==, which is how
        // the removal is awaited.
        EngineLoop.Until(() => dart == null, 300);
        Assert.InRange(Time.time - landed, 8f, 8.1f);
    }

    [Fact]
    public void ParticlesDisablerStopsAndHidesEveryChildSystemOnItsEvent()
    {
        TestGame.Clear();
        var fx = new GameObject("Fireworks");
        ParticleSystem sparks = Child(fx, "Sparks").gameObject.AddComponent<ParticleSystem>(), smoke = Child(fx, "Smoke").gameObject.AddComponent<ParticleSystem>();
        // Smoke starts inactive, so the fact also shows that inactive child systems are reached.
        smoke.gameObject.SetActive(false);
        fx.AddComponent<ParticlesDisabler>();
        Play(fx, "Burst", At(1.5f, "Disable"));

        // Before the Disable event the sparks still play; after it their object is hidden.
        EngineLoop.Frames(30);
        Assert.True(sparks.isPlaying);
        EngineLoop.Frames(20);
        Assert.False(sparks.gameObject.activeSelf);
        // Both objects are reactivated, so isPlaying shows whether the systems were stopped and
        // not just hidden.
        sparks.gameObject.SetActive(true);
        smoke.gameObject.SetActive(true);
        Assert.False(sparks.isPlaying);
        Assert.False(smoke.isPlaying);
    }

    [Fact]
    public void PrtInstatiateEventCreatesItsParticlesAndPlaysTheDamage()
    {
        TestGame.Clear();
        var go = new GameObject("Monster");
        prtInstatiateEvent spawner = go.AddComponent<prtInstatiateEvent>();
        spawner.prt = new[] { "Hit", "Spark", "Blood" }.Select(n => Resources.Load<ParticleSystem>(n).gameObject).ToArray();
        // Two attach points, under which the spawned copies appear.
        spawner.root = new[] { Child(go, "Head"), Child(go, "Body") };
        // Spawn events at 0.2 s and 0.6 s; damage2 is added as a state the animator can switch to
        // afterwards.
        Animator animator = Play(go, "Attack", At(0.2f, "PrtInstantiate0"), At(0.6f, "PrtInstantiate1"));
        animator.AddState("damage2", 1f, null);

        EngineLoop.Frames(10);
        // The first event puts a playing Hit copy under Head and one object under Body.
        Assert.Equal("Hit(Clone)", spawner.root[0].GetChild(0).name);
        Assert.True(spawner.root[0].GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(1, spawner.root[1].childCount);
        EngineLoop.Frames(12);
        // The second event adds a Blood copy as Body's second child.
        Assert.Equal("Blood(Clone)", spawner.root[1].GetChild(1).name);
        EngineLoop.Frame();
        // One frame after the second event the animator is in damage2.
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("damage2"));
    }

    [Fact]
    public void SoccerBallFliesAlongItsCurvesAndStaysWithoutAForwardCurve()
    {
        TestGame.Clear();
        SoccerBallController ball = Object.Instantiate(Resources.Load<SoccerBallController>("SoccerBall"));
        // Forward runs linearly from 0 to 1, and height rises to 1 at the midpoint and falls back
        // to 0; the end point is 10 along x and the peak height is 2.
        JsonUtility.FromJsonOverwrite("{\"ForwardCurve\":{\"m_Curve\":[{\"time\":0,\"value\":0},{\"time\":1,\"value\":1}]},"
            + "\"HeightCurve\":{\"m_Curve\":[{\"time\":0,\"value\":0},{\"time\":0.5,\"value\":1},{\"time\":1,\"value\":0}]},"
            + "\"_endPos\":{\"x\":10,\"y\":0,\"z\":0},\"_rotationSpeed\":90,\"_flyHeight\":2}", ball);
        Transform forward = ball.transform.Find("_ballForward"), up = ball.transform.Find("_ballUp");
        var kid = new GameObject("Kid");
        JsonUtility.FromJsonOverwrite("{\"_isFirstKid\":true}", kid.AddComponent<SoccerBallEventHolder>());
        Play(kid, "Kick", At(0f, "ThrowBall"));

        EngineLoop.Frames(16);
        // Halfway through the flight, forward 0.5 × 10 gives x = 5 and height 1 × 2 gives y = 2.
        Assert.Equal(5f, forward.localPosition.x, 3);
        Assert.Equal(2f, up.localPosition.y, 3);
        EngineLoop.Frames(16);
        // At the end the curves give 1 × 10 = 10 and 0 × 2 = 0.
        Assert.Equal(new Vector3(10f, 0f, 0f), forward.localPosition);
        Assert.Equal(0f, up.localPosition.y, 3);
        Assert.True(forward.rotation * Vector3.up == Quaternion.Euler(90f, 90f, 90f) * Vector3.up);

        // With ForwardCurve cleared, a new throw is expected to leave the ball where the previous
        // flight ended.
        JsonUtility.FromJsonOverwrite("{\"ForwardCurve\":null}", ball);
        ball.ThrowBall(true);
        EngineLoop.Frames(5);
        Assert.Equal(new Vector3(10f, 0f, 0f), forward.localPosition);
    }

    [Fact]
    public void TweenColliderAnimationPlaysOnACharacterUnlessABannedQuestIsOpenAndResetsWhenAllLeave()
    {
        // Start, so that QuestSystem holds the banned quest.
        TestGame.Start();
        var zone = new GameObject("Swing zone");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        Transform swing = Child(zone, "Swing");
        DOTweenAnimation rock = swing.gameObject.AddComponent<DOTweenAnimation>();
        rock.animationType = DOTweenAnimationType.LocalMove;
        rock.endValueV3 = new Vector3(0f, 1f, 0f);
        rock.loops = -1;
        rock.loopType = LoopType.Yoyo;
        // An endless yoyo between 0 and 1 on local y that does not play by itself, so any movement
        // comes from TweenColliderAnimation.
        rock.autoPlay = false;
        TweenColliderAnimation tweens = zone.AddComponent<TweenColliderAnimation>();
        JsonUtility.FromJsonOverwrite("{\"_bannedQuests\":[\"L1D1Q2Fountain\"]}", tweens);
        // Fill runs after the JSON, so the banned list is already set when it runs.
        tweens.Fill();
        // Tagged Character and given its own collider, so it counts as a character entering the
        // trigger.
        var alice = new GameObject("Alice") { tag = "Character" };
        alice.AddComponent<BoxCollider>();
        // 50 units along x is well outside the unit trigger box.
        Vector3 away = new Vector3(50f, 0f, 0f);
        alice.transform.position = away;
        // Two frames for physics to register both colliders before any entry.
        EngineLoop.Frames(2);

        // Available counts as open and blocks the swing; Complete lets it rock.
        foreach (Quest.State fountain in new[] { Quest.State.Available, Quest.State.Complete })
        {
            QuestSystem.Instance.GetQuestByName("L1D1Q2Fountain").Status = fountain;
            alice.transform.position = Vector3.zero;
            EngineLoop.Frames(10);
            // After 10 frames inside the zone, the swing has moved up only when the banned quest
            // is not open.
            Assert.Equal(fountain == Quest.State.Complete, swing.localPosition.y > 0f);
            alice.transform.position = away;
            EngineLoop.Frames(3);
            // Once the only character leaves, the swing is back at its start within three frames.
            Assert.Equal(Vector3.zero, swing.localPosition);
        }
    }

    [Fact]
    public void AudioListenerKeepsItsObjectAcrossSceneLoads()
    {
        TestGame.Clear();
        AudioListener listener = new GameObject("Listener").AddComponent<AudioListener>();
        var other = new GameObject("Other");
        // One frame before loading, so the listener's object is set up first.
        EngineLoop.Frame();
        // Single mode unloads the current scene's objects; the listener is expected to survive
        // this and the plain object not.
        SceneManager.LoadSceneAsync("Island", LoadSceneMode.Single);
        EngineLoop.Frames(2);
        // Unity's == treats destroyed objects as null, hence these comparisons rather than
        // Assert.Null.
        Assert.True(listener != null);
        Assert.True(other == null);
    }

    [Fact]
    public void GameObjectExtensionsOffsetOneAxisAndTestAllFlags()
    {
        // Only the named axis gets the offset: y 2 + 2 = 4.
        Assert.Equal(new Vector3(1f, 4f, 3f), new Vector3(1f, 2f, 3f).AddOffset(AxisConstraint.Y, 2f));
        Assert.Equal(new Vector3(1f, 2f, 3f), new Vector3(1f, 2f, 3f).AddOffset(AxisConstraint.None, 2f));
        Assert.True(GameObjectExtensions.HasFlag(LocationOptions.MainScene | LocationOptions.Island, LocationOptions.Island));
        // True only when every bit of the second value is set in the first, so having one of two
        // bits is not enough.
        Assert.False(GameObjectExtensions.HasFlag(LocationOptions.MainScene, LocationOptions.MainScene | LocationOptions.Island));
    }
}
