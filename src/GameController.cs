/*
 * Keeps one long-lived coordinator for the garden (location) scene and the match-3 mode, and
 * drives the hearts, infinite-lives, play-time, retention and sign-in counters kept in
 * StorageController's progress data. FullReset builds the services in InitManagers and the game
 * units in CreateGameUnits, then asks the scene module to load and calls Reset when loading is
 * done. Reset sets GameStarted, and Update does nothing until then. StartMatch3 hides and pauses
 * the location; TryReturnFromMatch3 shows the loading screen and waits for it before
 * ReturnFromMatch3 restores the location and runs the actions deferred while match-3 was active.
 * Registered units receive every RaiseEvent broadcast, and the updateable ones are ticked each
 * frame.
 */
using Assets.Scripts.Cutscene;
using Assets.Scripts.Quests;
using Assets.Scripts.Core;
using Candy;
using Candy.Ads;
using Candy.Core.Social;
using Core.Purchaser.Operations;
using Game.Analytics;
using Match3Engine;
using Referrals;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Card = Candy.Card;
using Debug = UnityEngine.Debug;

/// <summary>
/// Other code reaches this object through the singleton instance, as OpenJournal does. Init marks
/// it to survive scene loads, so its controllers and counters persist across garden and match-3
/// scenes.
/// </summary>
public class GameController : MonoSingleton<GameController>
{
    /// <summary>
    /// Filled through AddActionOnGardenLoad while match-3 is active. ReturnFromMatch3 invokes these
    /// actions in insertion order and then clears the list, so each action runs once.
    /// </summary>
    private List<Action> _actionsOnGardenLoad = new List<Action>();
    /// <summary>
    /// Searched by name in GetAnimationObjectByName. AddAnimationObject keeps at most one entry per
    /// object instance.
    /// </summary>
    private List<AnimationObject> _animationObjects = new List<AnimationObject>();
    /// <summary>
    /// Every unit registered by CreateGameUnits, in registration order; RaiseEvent walks this list.
    /// </summary>
    private List<IGameUnit> _units = new List<IGameUnit>();
    /// <summary>
    /// The subset of _units that implement IUpdateableUnit, ticked each frame by UpdateGameUnits in
    /// the same order.
    /// </summary>
    private List<IUpdateableUnit> _updateableUnits = new List<IUpdateableUnit>();
    /// <summary>
    /// Raised by ChangeGameState each time the state is set, even when the new state equals the old
    /// one.
    /// </summary>
    public static event Action OnGameStateChanged;
    public Action OnGardenLoaded;
    public MailSystem MailSystem { get; private set; }
    private GameSettings _settings;

    /// <summary>
    /// Time.time of the last one-second decrement of InfLeftDuration in UpdateHearts.
    /// </summary>
    private float _tempInfinityTimer;
    private GameObject _cashedWaypoints;
    /// <summary>
    /// Filled lazily by GetMainCamera. Unity's overloaded null check makes a destroyed camera
    /// compare equal to null, so it is looked up again after a scene change.
    /// </summary>
    private CameraController _cachedCameraController;
    /// <summary>
    /// Set in Reset from the seconds between the stored last session time and now, times 1/60. A
    /// gap of 7200 gives 120; ResetAbsenceTime sets it back to 0.
    /// </summary>
    public float AbsenceTimeInMinutes { get; private set; }
    /// <summary>
    /// Loaded in InitManagers. IsHeartsLimitReached reads maxHearts from it, so that check needs
    /// InitManagers to have run first.
    /// </summary>
    private GameSettings _gameSettings;

    /// <summary>
    /// True only while PlayQuests forces quests through, then set back to false.
    /// </summary>
    public bool isQuestsPassImmediately = false;
    /// <summary>
    /// Static, so FullReset leaves it alone. SceneLoadingFinishedAnim uses it to send the
    /// "mainSceneOpened" analytics event once per process.
    /// </summary>
    public static bool isSceneOpenedAfterLoading = false;

    private GameState _currentState;

    public bool GameStarted { get; set; }
    public bool IsRestrictedPopUpShownOneTime { get; set; }
    public JournalController Journal { get; private set; }
    public MagicBoxController MagicBox { get; private set; }
    public Notifications.NotificationsController Notifications { get; private set; }
    public LocationController Locations { get; set; }

    public FUEController FUE { get; set; }
    public AdsController Ads { get; set; }
    public GameEventsQueue GardenSceneGameEventsQueue { get; set; }
    public MyShopController MyShop { get; set; }
    public UINotificationsController UINotifications { get; set; }
    public RouletteController Roulette { get; set; }
    public DailyBonusController DailyBonus { get; set; }
    public InviteController Invite;
    public CalendarController Calendar;
    public RemindersController Reminders { get; set; }
    public UserFeedbackController UserFeedback { get; set; }

    public PetsController MyPets { get; set; }

    public CharactersController Characters { get; set; }
    public IMatch3TournamentController M3Tournaments { get; set; }

    public GameResourcesController GameResources { get; set; }
    public WPController WayPoints { get; set; }
    public SpecialEventsController SpecialEvents { get; set; }
    public PNController PN { get; set; }

    public bool IsMatch3State => _currentState == GameState.Match3;
    public bool IsLocationState => _currentState == GameState.Location;

    /// <summary>
    /// Time.time at the moment the app last resumed from pause, set in OnApplicationPause.
    /// </summary>
    public float LastApplicationReleaseTime { get; private set; }

    protected override void Init()
    {
        base.Init();
        DontDestroyOnLoad(gameObject);
    }

    private void InitManagers()
    {
        _gameSettings = ResourceManager.GetGameSettings();

        GameManager.LoadManagersFromBundles();

        // Registers a callback that asks the dialog manager to process its dialogs;
        // ResourceLocator decides when it fires.
        ResourceLocator.RegisterBundleDialogs(() => ManagerLocator.Get<IDialogManager>().ProccessDialogs());

        MonoSingleton<QuestSystem>.CreateInstance(true);
        MonoSingleton<ActionManager>.CreateInstance(true);

        MonoSingleton<Match3Engine.AudioAssistant>.Instance.LoadSounds();   // lazy loading for bank with UI sounds

        MailSystem = new MailSystem();
        Journal = new JournalController();

        MagicBox = new MagicBoxController();
        // The shop element data must be read before saved progress is applied to it.
        MagicBox.ReadShopElementsData();
        MagicBox.ApplyProgress();

        Notifications = new Notifications.NotificationsController();
        Locations = new LocationController();

        FUE = new FUEController();

        // Initialised again in ReturnFromMatch3 each time the player comes back from a level.
        MessagesManager.Instance.Init();

        GameManager.Match3Module.Initialize();
    }

    /// <summary>
    /// The state is stored before listeners run, so any IsMatch3State or IsLocationState check
    /// inside a listener sees the new value.
    /// </summary>
    private void ChangeGameState(GameState state)
    {
        _currentState = state;
        EventHelper.SafeCall(OnGameStateChanged);
    }

    /// <summary>
    /// Switches to match-3. The state changes first so subscribers see Match3. Then the dialog
    /// queue and the garden event queue stop, the main camera goes off, cutscene actions pause, and
    /// characters, passers, animals and location assets are disabled. The HUD and icons are hidden
    /// and the loading screen closes. ReturnFromMatch3 undoes these steps.
    /// </summary>
    public void StartMatch3()
    {
        ChangeGameState(GameState.Match3);

        // Keeps queued garden dialogs from opening over the board; ReturnFromMatch3 sets it back
        // to false.
        ManagerLocator.Get<IDialogManager>().StopShowQueue = true;

        GardenSceneGameEventsQueue.IsActive = false;
        UIMainController.Instance.BlockEscapeButton = false;

        AppUtils.OnMatch3Started();

        GetMainCamera().gameObject.SetActive(false);
        // The pause and the cutscene flag both stay set until ReturnFromMatch3 clears them.
        ActionManager.Instance.Pause(true);
        ActionManager.Instance.IsCutSceneOpen = true;

        Characters.DisableCharacters();
        PassersController.Instance.PauseSystem(true);
        AnimalsController.Instance.PauseSystem(true);

        LocationAssetsHolder.Instance.gameObject.SetActive(false);

        var gameWindow = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
        gameWindow.ShowHideIcons(false);
        gameWindow.dialogueBubble.Hide();
        gameWindow.iconsContainer.DisableInteriorIcons();
        gameWindow.HideHUD(UIAnimationMode.Default);

        UIMainController.Instance.GetWindow<UISceneLoadingScreen>("SceneLoadingScreen").CloseWindow(false);
        
        // Hack for Android 9 / GP servises 17.2 and more
        WebGLUtils.AppFocus();
    }

    /// <summary>
    /// If the loading screen window cannot be found, nothing happens and the game stays in the
    /// match-3 state. Calling ReturnFromMatch3 directly skips both the animation wait and the
    /// subscription wait.
    /// </summary>
    public void TryReturnFromMatch3()
    {
        // Trigger start of coroutine that wait at least one frame until loading window will display animation
        UISceneLoadingScreen screen = UIMainController.Instance.GetWindow<UISceneLoadingScreen>("SceneLoadingScreen");
        if (screen != null)
        {
            screen.ChangeLoadingMode(UISceneLoadingScreen.LoadingMode.FromMatch3);
            screen.OpenWindow();
            // The lambda polls this same screen instance on every frame of the coroutine.
            StartCoroutine(ReturnFromMatch3Routine(() => screen.IsWindowPlayAnim()));
        }
    }

    /// <summary>
    /// Runs on the coroutine started above: it first waits until the loading screen stops
    /// animating, so the garden is never rebuilt while the screen is still fading in, then waits
    /// for any pending subscription update to settle before restoring the garden.
    /// </summary>
    private IEnumerator ReturnFromMatch3Routine(Func<bool> isAnimationPlaying)
    {
        while (isAnimationPlaying.Invoke())
        {
            yield return null;
        }

        // PendingUpdate is read only once, after the animation has finished.
        SubscriptionMainManager subManager = MonoSingleton<SubscriptionMainManager>.Instance;
        if (subManager.PendingUpdate)
        {
            LoadSubscriptionOperation subscriptionLoadOperation = new LoadSubscriptionOperation();
            subscriptionLoadOperation.Do();
            // Any settled state, resolved or rejected, ends the wait.
            while (subscriptionLoadOperation.CurState == RSG.PromiseState.Pending)
            {
                yield return null;
            }
        }

        ReturnFromMatch3();
    }

    /// <summary>
    /// Restores the location mostly in the reverse order of StartMatch3. It then re-initialises
    /// messages and referrals, clears selected boosters, reactivates the garden event queue with a
    /// RunZeroQuestsGameEvent and runs the deferred actions. With a positive winning streak it
    /// returns early when a dialog is open after the feedback check. That early return skips
    /// ShowHUD, the after-match-3 idles and the special-event parts' callbacks.
    /// </summary>
    public void ReturnFromMatch3()
    {
        // The match-3 module ends before the state changes, so state listeners see Location with
        // the module already ended.
        GameManager.Match3Module.End();
        ChangeGameState(GameState.Location);

        // Temporary. Hack for Android 9 / GP servises 17.2
        WebGLUtils.AppFocus();

        AppUtils.OnLocationStarted();

        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHideIcons(true);
        UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").UpdateElements();

        Characters.EnableCharacters();

        GetMainCamera().gameObject.SetActive(true);
        LocationAssetsHolder.Instance.gameObject.SetActive(true);

        // The camera jumps to the main character only when a location controller exists.
        if (Locations != null)
        {
            // hack, we artificially load assets, for right work passers system and right times of arrival to destinations
            Locations.LoadLocationAssets(null);
            MoveCameraToMainCharacter();
        }

        ManagerLocator.Get<IDialogManager>().StopShowQueue = false;
        ActionManager.Instance.IsCutSceneOpen = false;
        ActionManager.Instance.Pause(false);

        MessagesManager.Instance.Init();
        GameManager.ReferralsModule.Initialize();

        ClearSelectedBoosters();
        GardenSceneGameEventsQueue.IsActive = true;
        GardenSceneGameEventsQueue.Enqueue(new RunZeroQuestsGameEvent());

        // Actions queued during match-3 run here, after the event queue is active again. An action
        // must not add to this list, because modifying a List while a foreach walks it throws.
        foreach (Action action in _actionsOnGardenLoad)
            action.Invoke();

        _actionsOnGardenLoad.Clear();

        if (FUE != null)
            FUE.ShowGardenSceneFUE();

        // A positive winning streak first tries the level feedback window, then the journal. If
        // any dialog is open by then, the method ends here.
        if (MonoSingleton<StorageController>.Instance.Progress.WinningStreak > 0)
        {
            CheckForLevelCompletedReminders();

            if (ManagerLocator.Get<IDialogManager>().HasOpenedDialogs())
                return;

            OpenJournal();
        }

        if (!ManagerLocator.Get<IDialogManager>().HasOpenedDialogs())
            UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").ShowHUD();

        Characters.LoadAfterMatch3Idles();

        foreach (EventPart eventPart in SpecialEvents.GetParts<EventPart>())
            eventPart.OnReturnFromMatch3();
    }

    /// <summary>
    /// Rebuilds the services first and the units after them, so unit constructors can use the
    /// managers. GameStarted is false, so Update stays idle until InitialLoad finishes and its
    /// Reset callback sets it true again.
    /// </summary>
    public void FullReset()
    {
        InitManagers();
        GameStarted = false;
        CreateGameUnits();
        GameManager.ReferralsModule.Initialize();
        // UINotifications exists only after CreateGameUnits, so this call must come after it.
        UINotifications.Init();

        var gameWindow = GameManager.SceneModule.GameUI.GetSource();
        UIMainController.Instance.LoadWindowByPrefab(gameWindow.GetComponent<UIGameWindow>());

        // Reset is the completion callback here; ResetProgress passes true instead of false for
        // the second argument.
        GameManager.SceneModule.InitialLoad(Reset, false);
    }

    /// <summary>
    /// Replaces both unit lists, dropping the previous units. AddGameUnit calls OnGameReset at
    /// once, so a unit resets before the units registered after it exist. This order also fixes the
    /// order of event broadcasts and per-frame updates.
    /// </summary>
    private void CreateGameUnits()
    {
        _units = new List<IGameUnit>();
        _updateableUnits = new List<IUpdateableUnit>();

        Invite = new InviteController();
        AddGameUnit(Invite);

        GardenSceneGameEventsQueue = new GameEventsQueue();
        AddGameUnit(GardenSceneGameEventsQueue);

        Characters = new CharactersController();
        AddGameUnit(Characters);

        MyPets = new PetsController();
        AddGameUnit(MyPets);

        SpecialEvents = new SpecialEventsController();
        AddGameUnit(SpecialEvents);

        GameResources = new GameResourcesController();
        AddGameUnit(GameResources);

        UINotifications = new UINotificationsController();
        AddGameUnit(UINotifications);

        WayPoints = new WPController();
        AddGameUnit(WayPoints);

        Roulette = new RouletteController();
        AddGameUnit(Roulette);

        DailyBonus = new DailyBonusController();
        AddGameUnit(DailyBonus);

        Calendar = new CalendarController();
        AddGameUnit(Calendar);

        M3Tournaments = new IdleM3TournamentController();
        AddGameUnit(M3Tournaments);

        Reminders = new RemindersController();
        AddGameUnit(Reminders);

        UserFeedback = new UserFeedbackController();
        AddGameUnit(UserFeedback);

        PN = new PNController();
        AddGameUnit(PN);

        MyShop = new MyShopController();
        AddGameUnit(MyShop);

        Ads = new AdsController(); // do not move upper to avoid UINotifications NullRef Exception
                                   // we need to register for UINotification event.
        AddGameUnit(Ads);
    }

    /// <summary>
    /// Loads the given save data into a running game. It stops the game, resets quests, unloads
    /// location assets, and pauses passers and actions. It then swaps the saves and re-reads them,
    /// and resets special events, the magic box, the shop and the pets. Finally it reloads the
    /// scene and calls Reset.
    /// </summary>
    public void ResetProgress(SavesData progress)
    {
        GameStarted = false;

        QuestSystem.Instance.Reset();

        Locations.UnloadAssets();
        PassersController.Instance.PauseSystem(true);
        ActionManager.Instance.Pause(true);

        StorageController.Instance.SavesData = progress;
        // ReadAll must follow the SavesData assignment so the controllers refreshed below read the
        // new progress.
        StorageController.Instance.ReadAll();
        SpecialEvents.Reset();
        MagicBox.Reset();
        MyShop.UpdateStatus();
        MyPets.RefreshPets();

        GameManager.SceneModule.InitialLoad(() => Reset(), true);
    }

    /// <summary>
    /// Final step after a scene load, bringing the game into a started location state. GameStarted
    /// becomes true before the ProgressLoaded broadcast, so units and Update see a started game. It
    /// ends by switching to Location, saving and initialising social services.
    /// </summary>
    public void Reset()
    {
        GameStarted = false;

        Input.multiTouchEnabled = true;
        Input.simulateMouseWithTouches = true;

        UpdateGameStatus(Match3Type.Default);

        if (ResourceManager.GetGeneralSettings().DebugMode)
        {
            Debug.Log("GameController reset");
        }

        SpecialEvents.ReloadFromServer();
        // A match-3 level still flagged as started at this point counts as lost, with the reason
        // "On game start".
        if (GameManager.Match3Module.CurrentMatch3Getter.IsMatch3LevelWasStarted())
            GameManager.Match3Module.CurrentMatch3Getter.LoseMatch3Level("On game start");

        GetMainCamera().UpdateCameraSettings();

        UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.ProgressLoaded });
        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.UpdateFrendiesIcon });

        UIBuildingIconsContainer iconsContainer = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI").iconsContainer;
        iconsContainer.UpdateInteriorIcons(false);

        AnalyticsController.Instance.TrackGameLoaded();

        MonoSingleton<StorageController>.Instance.ApplyJournalProgress();

        GameStarted = true;

        RaiseEvent(_progressLoadedArgs);

        // Computed before CheckForReturnBonus, which measures the same gap in days.
        AbsenceTimeInMinutes =
            (DateTimeUtils.GetCurrentTime() - StorageController.Instance.GetLastSessionTime()) * (1f / 60f);

        CheckReliableInfinityHearts();
        CheckForReturnBonus();

        // Unsubscribing first means repeated Reset calls leave at most one OnFbLogin handler. The
        // handler is subscribed only when the player is not logged in yet.
        SocialController.Instance.FriendsPlatform.OnFbLogin -= OnFbLogin;
        if (SocialController.Instance.FriendsPlatform.IsLoggedIn())
            StorageController.Instance.Progress.EverLoginToFacebook = true;
        else
            SocialController.Instance.FriendsPlatform.OnFbLogin += OnFbLogin;

        FUE.ShowGardenSceneFUE();

        CheckForGameUpdates();

        IsRestrictedPopUpShownOneTime = false;

        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.Match3LevelUpdated });

        AppUtils.UpdateDragThreshold(ResourceManager.GetGameSettings().sceneDragThreshold);

        GameManager.Managers.TeamsController.Init();
        GameManager.Managers.RatingController.Init();

        if (GameManager.Managers.EnergyManager)
            GameManager.Managers.EnergyManager.CheckReliableInfinityEnergy();

        UIMainController.Instance.NotifyActiveWindows(new UIEventsArgs { eventType = UIEventType.UpdateFrendiesIcon });
        ChangeGameState(GameState.Location);
        StorageController.Instance.SaveAll();
        SocialServices.Init();
    }

    private void OnFbLogin(bool succes)
    {
        if (succes)
            StorageController.Instance.Progress.EverLoginToFacebook = true;
    }

    /// <summary>
    /// Registering a unit also resets it, and units that implement IUpdateableUnit join the
    /// per-frame list.
    /// </summary>
    private void AddGameUnit(IGameUnit gameUnit)
    {
        _units.Add(gameUnit);
        gameUnit.OnGameReset();

        if (gameUnit is IUpdateableUnit updateableUnit)
            _updateableUnits.Add(updateableUnit);
    }

    /// <summary>
    /// Queues the journal only when the tutorial wants the complete-quest step, the winning streak
    /// is positive and the game is in the location state. When called from ReturnFromMatch3 the
    /// state is already Location.
    /// </summary>
    private void OpenJournal()
    {
        if (FUE.ShouldShowCompleteQuestFUE() && StorageController.Instance.Progress.WinningStreak > 0 && MonoSingleton<GameController>.Instance.IsLocationState)
            ManagerLocator.Get<IDialogManager>().OpenInQueue<JournalDialog>("JournalDialog", null);
    }

    /// <summary>
    /// FindObjectOfType searches the loaded scenes and may return null; callers such as
    /// MoveCameraToMainCharacter check for that.
    /// </summary>
    public CameraController GetMainCamera()
    {
        if (_cachedCameraController == null)
        {
            _cachedCameraController = FindObjectOfType<CameraController>();
        }
        return _cachedCameraController;
    }

    /// <summary>
    /// Looks up the main character by a fixed name and moves the camera onto it immediately; it
    /// logs an error if the character is missing.
    /// </summary>
    public void MoveCameraToMainCharacter()
    {
        CameraController camera = GetMainCamera();
        if (camera != null)
        {
            CharacterSystem.BaseCharacter mainCharacter = Characters.GetCharacterByName("Alice");
            if (mainCharacter != null)
            {
                // hack
                Vector3 targetPos = mainCharacter.transform.position;
                // With oldSystem off, a character at (3, 5, 0) gives the camera target (3, 5, 0).
                // With oldSystem on it gives (3, 0, 5), moving the character's y into the z axis.
                Vector3 targetCameraPos = !ResourceManager.GetSceneSettings().oldSystem ? new Vector3(targetPos.x, targetPos.y) : new Vector3(targetPos.x, 0.0f, targetPos.y);

                camera.MoveCameraByTargetPositionImmediately(targetCameraPos);
            }
            else
            {
                Debug.LogError("Main character is Null!");
            }
        }
    }
    /// <summary>
    /// Exceptions from the feedback window are logged and swallowed, so ReturnFromMatch3 goes on
    /// after a failure.
    /// </summary>
    public void CheckForLevelCompletedReminders()
    {
        try
        {
            bool toastWindowDisplayed = (UserFeedback != null && UserFeedback.TryDisplayLevelFeedbackWindow());
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    public void OnPNReceived()
    {
        if (PN != null) PN.ReadRewardTokens();
    }

    public void UpdateGameStatus(Match3Type type)
    {
        GameManager.Match3Module.Match3Manager.SetCurrentMatch3Type(type);
    }

    public IMatch3Manager GetCurrentMatch3TypeByType(Match3Type type)
    {
        return GameManager.Match3Module.Match3Manager.GetMatch3TypeByType(type);
    }

    /// <summary>
    /// Nothing runs until GameStarted. Each frame updates the progress timers first, then the
    /// units, then the garden event queue.
    /// </summary>
    private void Update()
    {
        if (!GameStarted)
            return;

        UpdateGame();
        UpdateGameUnits();
        UpdateGameEventsQueue();
    }

    public void LoadIsland()
    {
        GameManager.SceneModule.LoadGameScene("Island", true);
    }

    public void LoadGarden()
    {
        GameManager.SceneModule.LoadGameScene("GardenScene", true);
    }

    /// <summary>
    /// Ticks the updateable units in the order CreateGameUnits registered them.
    /// </summary>
    private void UpdateGameUnits()
    {
        for (int i = 0; i < _updateableUnits.Count; i++)
            _updateableUnits[i].Update();
    }

    /// <summary>
    /// Marks an update reward when the feature is on and the configured Android version is nonzero
    /// and above the stored one. With stored 10 and actual 11, UpdRewardRecieved is cleared and
    /// GetRewardForUpdate is set. The stored versions are then overwritten even when the feature is
    /// off, so a later Reset with the same 11 finds no update.
    /// </summary>
    private void CheckForGameUpdates()
    {
        GameSettings gameSettings = ResourceManager.GetGameSettings();
        var progress = GetProgress();
        if (gameSettings.getRewardForUpdate)
        {
            var currentUpdateStatus = false;
            // Android available and we have new version
            if (gameSettings.actualAndroidVersion != 0 && gameSettings.actualAndroidVersion > progress.CurrentAndroidVersion)
            {
                currentUpdateStatus = true;
                progress.UpdRewardRecieved = false;
            }

            // check if we not updated before
            if (currentUpdateStatus && !progress.UpdRewardRecieved)
            {
                progress.GetRewardForUpdate = true;
            }
        }

        progress.CurrentAndroidVersion = gameSettings.actualAndroidVersion;
        progress.CurrentIOSVersion = gameSettings.actualIOSVersion;
    }

    /// <summary>
    /// Creates the bad-word singleton only if it does not exist yet.
    /// </summary>
    public void InitBadFordFilter()
    {
        if (!BadWordController.HasInstance)
        {
            BadWordController.CreateInstance(true);
        }
    }

    /// <summary>
    /// Synchronous broadcast in registration order. The cached args objects below are passed to
    /// every unit on each call.
    /// </summary>
    public void RaiseEvent(GameEventArgs args)
    {
        for (int i = 0; i < _units.Count; i++)
            _units[i].OnGameEvent(args);
    }

    public string GetUserInput(string key)
    {
        return StorageController.Instance.SavesData.GetUserInput(key);
    }

    /// <summary>
    /// Only the exact empty string is ignored, so a null key passes this check. After saving, the
    /// value is also handed to the referrals manager.
    /// </summary>
    public void SetUserInput(string key, string value)
    {
        if (key == string.Empty)
            return;

        StorageController.Instance.SavesData.SetUserInput(key, value);
        StorageController.Instance.SaveAll();

        RefferalsManager.GetInstance().SaveUser(value);
    }

    public void ResetAbsenceTime()
    {
        AbsenceTimeInMinutes = 0;
    }

    /// <summary>
    /// Defers the action while the match-3 module is active; otherwise it runs at once.
    /// </summary>
    public void AddActionOnGardenLoadOrInvoke(Action action)
    {
        if (GameManager.Match3Module.IsActive)
            AddActionOnGardenLoad(action);
        else
            action.Invoke();
    }

    public void AddActionOnGardenLoad(Action action)
    {
        _actionsOnGardenLoad.Add(action);
    }

    /// <summary>
    /// Unity pause callback, ignored before the game has started or when no progress is loaded.
    /// Pausing forces a save and schedules local notifications. Resuming checks the return bonus,
    /// cancels notifications and records Time.time. Ads and the offer manager are told about both
    /// cases.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (!GameStarted)
        {
            return;
        }

        if (StorageController.Instance.Progress == null)
        {
            return;
        }

        if (pauseStatus)
        {
            StorageController.Instance.SaveAll(true);
            Notifications.ScheduleAllLocalNotifications();
        }
        else
        {
            CheckForReturnBonus();
            Notifications.CancelAllLocalNotifications();
            LastApplicationReleaseTime = Time.time;
        }

        if(Ads != null)
        {
            Ads.OnAppPause(pauseStatus);
        }

        GameManager.Managers.OfferManagerGetter.OnPause(pauseStatus);
    }

    /// <summary>
    /// Schedules local notifications and informs ads; unlike pausing, quitting does not save here.
    /// </summary>
    public void OnApplicationQuit()
    {
        if (Notifications != null)
        {
            Notifications.ScheduleAllLocalNotifications();
        }

        if(Ads != null)
        {
            Ads.OnAppQuit();
        }
    }

    public bool IsProgressLoaded()
    {
        return StorageController.Instance.isReady;
    }

    /// <summary>
    /// One-time reward. The flag is set before the coins are added, so a second call does nothing,
    /// and the movement is tracked with fixed trigger ids.
    /// </summary>
    public void AddFbRewardCoins(int amount)
    {
        if (!StorageController.Instance.Progress.FbRewardReceived)
        {
            StorageController.Instance.Progress.FbRewardReceived = true;
            GameManager.Managers.CurrencyGetter.FindForCoins().AddCoins(amount, false, true);
            EventManager.Instance.Call<IProductMovementAnalytics>(x =>
                x.TrackCurrencyMovement(
                CrossCurrency.Coins, amount,
                new ProductMovementSource
                {
                    action = ProductAction.Rewarded,
                    triggerId = "fb_reward",
                    triggerSourceId = "location"
                }));
        }
    }

    public int GetHearts() => StorageController.Instance.Progress.Hearts;
    
    public int GetStars()
    {
        return StorageController.Instance.Progress.Stars;
    }

    /// <summary>
    /// PVP levels never cost a heart and always succeed. Otherwise a heart is removed only when one
    /// is left and infinite lives are off. While infinite lives are active it returns false without
    /// taking a heart, the same result as having zero hearts.
    /// </summary>
    public bool TrySubstractHeart(string type = "")
    {
        if (LevelLoadController.Match3Type == Match3Type.PVP)
            return true;

        if (StorageController.Instance.Progress.Hearts > 0 && IsInfinityLivesDisabled())
        {
            RemoveOneHeart(type);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Infinite lives are active while InfLeftDuration is positive; zero or less means off.
    /// </summary>
    public bool IsInfinityLivesDisabled()
    {
        return StorageController.Instance.Progress.InfLeftDuration <= 0;
    }

    public int GetTimeLeftNotLoseHearts()
    {
        return StorageController.Instance.Progress.InfLeftDuration;
    }

    /// <summary>
    /// Reconciles the remaining infinite-lives seconds with the wall clock. InfEndTime minus
    /// InfLeftDuration is the moment the stored remainder matches, so tempDelta is the time that
    /// has passed since then without being counted down.
    /// </summary>
    public void CheckReliableInfinityHearts()
    {
        var sc = StorageController.Instance;

        if (sc.Progress.InfEndTime > 0 && sc.Progress.InfLeftDuration > 0)
        {
            var curTime = DateTimeUtils.GetCurrentTime();
            // Example: end 1000, left 300, now 800 gives delta 100. That is inside (-2, 300), so
            // left becomes 200. A delta of 300 or more, or below -2, clears both fields.
            var tempDelta = curTime + sc.Progress.InfLeftDuration - sc.Progress.InfEndTime;
            if (tempDelta > -2 && tempDelta < sc.Progress.InfLeftDuration)
            {
                sc.Progress.InfLeftDuration -= tempDelta;
                return;
            }
        }

        sc.Progress.InfLeftDuration = 0;
        sc.Progress.InfEndTime = 0;
        UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.HeartsUpdated, NewValue = GetHearts() });
    }

    /// <summary>
    /// sec is multiplied by coef, so with the default coef it counts hours. The end time is
    /// recomputed from now, so CheckReliableInfinityHearts sees a consistent pair.
    /// </summary>
    public void AddHoursNotLoseHearts(int sec, int coef = Constants.SEC_IN_HOUR)
    {
        var sc = StorageController.Instance;
        
        sc.Progress.InfLeftDuration += sec * coef;

        // Keeps the total from going below zero when a negative amount is added.
        sc.Progress.InfLeftDuration = Mathf.Clamp(sc.Progress.InfLeftDuration, 0, int.MaxValue);

        sc.Progress.InfEndTime = DateTimeUtils.GetCurrentTime() + sc.Progress.InfLeftDuration;

        sc.SaveAll();
        UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.HeartsUpdated, NewValue = GetHearts() });
    }

    public int GetWinningStreakValue()
    {
        return StorageController.Instance.Progress.WinningStreak;
    }

    public int GetLosingStreakValue()
    {
        return StorageController.Instance.Progress.LosingStreak;
    }

    public int GetUnwinUnloseStreak()
    {
        return StorageController.Instance.Progress.UnwinUnloseStreak;
    }

    /// <summary>
    /// A win resets the losing and unwin-unlose counters; nothing is saved here.
    /// </summary>
    public void WinStreak()
    {
        StorageController.Instance.Progress.WinningStreak += 1;
        StorageController.Instance.Progress.LosingStreak = 0;
        StorageController.Instance.Progress.UnwinUnloseStreak = 0;
    }

    /// <summary>
    /// A loss resets the winning and unwin-unlose counters; nothing is saved here.
    /// </summary>
    public void LoseStreak()
    {
        StorageController.Instance.Progress.WinningStreak = 0;
        StorageController.Instance.Progress.LosingStreak += 1;
        StorageController.Instance.Progress.UnwinUnloseStreak = 0;
    }

    public void UnwinUnloseStreak()
    {
        StorageController.Instance.Progress.UnwinUnloseStreak += 1;
    }

    public bool IsHeartsLimitReached()
    {
        return StorageController.Instance.Progress.Hearts >= _gameSettings.maxHearts;
    }

    /// <summary>
    /// Seconds until the next heart; negative once that time has passed.
    /// </summary>
    public int GetHeartRecoveryTimeLeft()
    {
        return StorageController.Instance.Progress.NextHeartRecoveryTime - DateTimeUtils.GetCurrentTime();
    }

    public bool IsHeartsAllowToPlay()
    {
        return (GetHearts() > 0 || (!IsInfinityLivesDisabled()));
    }

    public void OnChapterSwitch()
    {
        Locations.LoadLocationAssets(null);
    }

    public bool TryBuyBoosters(BoosterType boosterType, int amount) => GameResources.TryBuyBoosters(boosterType, amount);

    public void AddBooster(BoosterType type, int amount) => GameResources.AddBooster(type, amount);
    public bool UseBooster(BoosterType type) => GameResources.UseBooster(type);
    public int GetBoosterCount(BoosterType type) => GameResources.GetBoosterCount(type);
    public void ClearSelectedBoosters() => GameResources.ClearSelectedBoosters();
    public void SelectBooster(BoosterType type) => GameResources.SelectBooster(type);
    public void DeselectBooster(BoosterType type) => GameResources.DeselectBooster(type);
    public bool IsBoosterSelected(BoosterType type) => GameResources.IsBoosterSelected(type);
    public bool IsBoosterLocked(BoosterType type) => GameResources.IsBoosterLocked(type);
    public bool IsAnyBoosterExists() => GameResources.IsAnyBoosterExists();
    public void SelectInfinityBooster(BoosterType boosterType) => GameResources.SelectInfinityBooster(boosterType);
    public void DeselectInfinityBooster(BoosterType type) => GameResources.DeselectInfinityBooster(type);
    public bool IsInfinityBoosterSelected(BoosterType type) => GameResources.IsInfinityBoosterSelected(type);
    public int GetTimeInfinityBooster(BoosterType boosterType) => GameResources.GetTimeInfinityBooster(boosterType);
    public void SetInfinityBooster(BoosterType type, int time) => GameResources.SetInfinityBooster(type, time);

    /// <summary>
    /// A duplicate instance is logged, removed and added again, so it moves to the end and the list
    /// keeps one entry per instance.
    /// </summary>
    public void AddAnimationObject(AnimationObject animationObject)
    {
        if (_animationObjects.Contains(animationObject))
        {
            _animationObjects.Remove(animationObject);
            Debug.LogErrorFormat("This object already present in dictionary _animationObjects. ObjectName: {0}", animationObject.ObjectName);
        }

        _animationObjects.Add(animationObject);
    }

    private void RemoveAnimationObject(AnimationObject animationObject)
    {
        if (_animationObjects.Contains(animationObject))
            _animationObjects.Remove(animationObject);
    }

    /// <summary>
    /// A null or empty name returns null rather than an empty list. Null entries are skipped, and
    /// all matches are returned in list order.
    /// </summary>
    public List<AnimationObject> GetAnimationObjectByName(string objName)
    {
        if (string.IsNullOrEmpty(objName))
            return null;

        List<AnimationObject> anims = new List<AnimationObject>();
        foreach (AnimationObject animObj in _animationObjects)
        {
            if (animObj != null && animObj.ObjectName == objName)
            {
                anims.Add(animObj);
            }
        }

        return anims;
    }

    /// <summary>
    /// The out value estimates when hearts will be full: the next recovery time plus one interval
    /// for each further missing heart.
    /// </summary>
    public bool IsWaitingForNextHeart(out int scheduledFillingTime)
    {
        var sc = StorageController.Instance;

        if (!sc.Progress.WaitingForNextHeart)
        {
            scheduledFillingTime = 0;
            return false;
        }

        scheduledFillingTime = sc.Progress.NextHeartRecoveryTime;

        // Example: max 5, hearts 2, next at 1000, interval 600 gives 1000 + 600 * (5 - 2 - 1) =
        // 2200.
        scheduledFillingTime = scheduledFillingTime + ResourceManager.GetGameSettings().heartRecoveryTime * (ResourceManager.GetGameSettings().maxHearts - sc.Progress.Hearts - 1);

        return true;
    }

    private void UpdateGame()
    {
        if (StorageController.Instance.Progress != null)
        {
            UpdateHearts();

            GameManager.Managers.EnergyManager.UpdateEnergy();
            UpdateSecondsInGame();
            UpdateRetention();
            UpdateSignInCount();
        }
    }

    private void UpdateGameEventsQueue()
    {
        GardenSceneGameEventsQueue.Update();
    }

    /// <summary>
    /// Works in two modes, chosen by WaitingForNextHeart. While waiting, it grants due hearts and
    /// schedules the next one. When not waiting and below max, it starts a timer one interval from
    /// now.
    /// </summary>
    private void UpdateHearts()
    {
        if (StorageController.Instance.Progress.WaitingForNextHeart)
        {
            int maxRecoveryTime = ResourceManager.GetGameSettings().maxHeartRecoveryTime;
            // A positive maxHeartRecoveryTime caps the remaining wait, for example after the
            // device clock has moved back.
            if (maxRecoveryTime > 0 && StorageController.Instance.Progress.NextHeartRecoveryTime - DateTimeUtils.GetCurrentTime() > maxRecoveryTime)
            {
                StorageController.Instance.Progress.NextHeartRecoveryTime = DateTimeUtils.GetCurrentTime() + maxRecoveryTime;
            }

            // The next due time grows from the previous due time, not from now, so offline time
            // counts. Example: interval 600, due 1000, now 2300, hearts 2 of 5. Recursion grants
            // hearts at 1000, 1600 and 2200, reaching 5, and then waiting stops.
            if (StorageController.Instance.Progress.NextHeartRecoveryTime < DateTimeUtils.GetCurrentTime())
            {
                AddHearts(1);

                if (!IsHeartsLimitReached())
                {
                    StorageController.Instance.Progress.NextHeartRecoveryTime += ResourceManager.GetGameSettings().heartRecoveryTime;
                    UpdateHearts();
                }
            }

            if (IsHeartsLimitReached())
            {
                StorageController.Instance.Progress.WaitingForNextHeart = false;
            }
        }
        else
        {
            if (!IsHeartsLimitReached())
            {
                StorageController.Instance.Progress.WaitingForNextHeart = true;
                StorageController.Instance.Progress.NextHeartRecoveryTime = DateTimeUtils.GetCurrentTime() + ResourceManager.GetGameSettings().heartRecoveryTime;
            }
        }

        // Takes one second off infinite lives at most once per frame, and only after more than one
        // second of Time.time has passed. Seconds passed offline are handled by
        // CheckReliableInfinityHearts. Windows are notified on the frame the countdown reaches
        // zero.
        if (!IsInfinityLivesDisabled())
        {
            if (_tempInfinityTimer + 1.0f < Time.time)
            {
                _tempInfinityTimer = Time.time;
                StorageController.Instance.Progress.InfLeftDuration -= 1;
            }

            if (IsInfinityLivesDisabled())
            {
                UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.HeartsUpdated, NewValue = GetHearts() });
            }
        }
    }

    /// <summary>
    /// Adds frame time to the total play duration. Each milestone fires on the single frame the
    /// total crosses it. If no analytics instance exists on that frame, that milestone is not
    /// reported later.
    /// </summary>
    private void UpdateSecondsInGame()
    {
        var prevPlayTime = StorageController.Instance.Progress.PlayDuration;
        var currentPlayTime = prevPlayTime + Time.deltaTime;
        StorageController.Instance.Progress.PlayDuration = currentPlayTime;

        if (CheckMilestonePlayTime(prevPlayTime, currentPlayTime, 5 * 60) && AnalyticsController.HasInstance)
            AnalyticsController.Instance.TrackMilestoneSeconds(5 * 60);

        if (CheckMilestonePlayTime(prevPlayTime, currentPlayTime, 10 * 60) && AnalyticsController.HasInstance)
            AnalyticsController.Instance.TrackMilestoneSeconds(10 * 60);
    }

    /// <summary>
    /// Retention moves to elapsed seconds divided by 86400 once the time since account creation
    /// passes the next whole day. Because the check is strict, exactly one day elapsed does not yet
    /// trigger it.
    /// </summary>
    private void UpdateRetention()
    {
        var progress = StorageController.Instance.Progress;
        var currentTime = DateTimeUtils.GetCurrentTime();
        var sessionTime = currentTime - progress.CreateTime;

        if (sessionTime > (progress.Retention + 1) * 86400) // one day
        {
            progress.Retention = sessionTime / 86400;
            
            if (AnalyticsController.HasInstance)
                AnalyticsController.Instance.TrackRetention(progress.Retention);
        }
    }

    /// <summary>
    /// LastUpdateTime is rewritten every frame, so the 15-minute gap is only exceeded after the app
    /// has stopped updating for that long, or on first run when it is 0.
    /// </summary>
    private void UpdateSignInCount()
    {
        int curTime = DateTimeUtils.GetCurrentTime();
        int lastUpdateTime = StorageController.Instance.Progress.LastUpdateTime;

        // minimum time between updates SignInCount is 15.0 minutes
        if (curTime > lastUpdateTime + 15 * 60)
            StorageController.Instance.Progress.AddSignInCount();

        // Skipped on first run. Otherwise a change of calendar date between the two timestamps
        // resets the per-day values.
        if (lastUpdateTime > 0)
        {
            var date = DateTimeUtils.UnixTimeToDateTime(curTime).Date;
            var curDate = date;
            date = DateTimeUtils.UnixTimeToDateTime(lastUpdateTime).Date;
            var lastDate = date;

            if (curDate > lastDate)
                StorageController.Instance.Progress.ResetCurrentDayValues();
        }

        StorageController.Instance.Progress.LastUpdateTime = curTime;
    }

    private bool CheckMilestonePlayTime(float prevPlayTime, float currentPlayTime, int milestoneSeconds)
    {
        return prevPlayTime < milestoneSeconds && currentPlayTime >= milestoneSeconds;
    }

    /// <summary>
    /// Does nothing at zero hearts. It does not save; UpdateHearts starts the recovery timer on the
    /// next frame.
    /// </summary>
    public void RemoveOneHeart(string type = "")
    {
        if (StorageController.Instance.Progress.Hearts > 0)
        {
            StorageController.Instance.Progress.Hearts -= 1;

            if (ResourceManager.GetGeneralSettings().DebugMode)
                Debug.LogWarningFormat("Heart substracted (prev: {0}, current: {1}, type: {2})", GetHearts() + 1, GetHearts(), type);

            UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.HeartsUpdated, NewValue = GetHearts() });
        }
    }

    public void RefillHearts()
    {
        int heartsCount = StorageController.Instance.Progress.Hearts;
        if (heartsCount < ResourceManager.GetGameSettings().maxHearts)
        {
            int heartsToAdd = ResourceManager.GetGameSettings().maxHearts - heartsCount;
            AddHearts(heartsToAdd);
        }
    }

    /// <summary>
    /// Caps the result at maxHearts, so with max 5 and 4 hearts, adding 3 becomes 1. A capped value
    /// below 1 returns without saving, so this method never removes hearts.
    /// </summary>
    public void AddHearts(int addValue)
    {
        if (StorageController.Instance.Progress.Hearts + addValue > ResourceManager.GetGameSettings().maxHearts)
            addValue = ResourceManager.GetGameSettings().maxHearts - StorageController.Instance.Progress.Hearts;

        if (addValue < 1)
            return;


        StorageController.Instance.Progress.Hearts += addValue;
        StorageController.Instance.SaveAll();
        UIMainController.Instance.NotifyActiveWindows(new UIEventsValueChangedArgs { eventType = UIEventType.HeartsUpdated, NewValue = GetHearts() });

        if(Ads != null)
        {
            Ads.UpdateAds();
        }
    }

    /// <summary>
    /// Runs from Reset and on resume. Absence in days is tested against rewardDays in list order,
    /// and only the first value below it pays out.
    /// </summary>
    private void CheckForReturnBonus()
    {
        int absenceTime = DateTimeUtils.GetCurrentTime() - StorageController.Instance.GetLastSessionTime();
        double absenceDays = new TimeSpan(0, 0, absenceTime).TotalDays;

        // List order matters: 10 days away with [30, 7, 3] gives the 7-day bonus, while [3, 7, 30]
        // gives the 3-day one.
        foreach (int value in ResourceManager.GetGameSettings().rewardDays)
        {
            if (absenceDays > value)
            {
                AddReturnBonus(value);
                break;
            }
        }
    }

    /// <summary>
    /// The mail id is built from the day count, and a missing mail means no bonus.
    /// </summary>
    private void AddReturnBonus(int rewardDay)
    {
        Mail mail = MailSystem.GetMailById("MissingFor" + rewardDay + "Days");

        if (mail == null)
            return;
        
        if (!UIMainController.Instance.HasWindow(mail.PrefabName))
        {
            // The popup prefab is loaded and attached only if no window of that name exists yet.
            // Without a game window, the method returns before opening the dialog.
            GameObject rewardPopup = Resources.Load<GameObject>("MailWindows/" + mail.PrefabName);
            var gameWindow = UIMainController.Instance.GetWindow<UIGameWindow>("GameUI");
            if (gameWindow == null)
                return;

            gameWindow.AddChildPopupByPrefab(rewardPopup.GetComponent<UIBaseWindow>(), false);
        }

        // The mail is claimed in the dialog's callback, not when the dialog opens.
        ManagerLocator.Get<IDialogManager>().Open<BaseDialog>("DefaultMailDialog",
                                                 (x) => MailSystem.ClaimMail(mail, true), mail);
    }

    public ProgressData GetProgress()
    {
        return StorageController.Instance.Progress;
    }

    /// <summary>
    /// Unknown or already completed quests are ignored.
    /// </summary>
    public void GoToProgress(string questToGo, bool includeEventQuests)
    {
        Quest q = QuestSystem.Instance.GetQuestByName(questToGo);
        if (q == null)
            return;

        if (q.Status != Quest.State.Complete)
            PlayQuests(questToGo, includeEventQuests);
    }

    /// <summary>
    /// Debug mode is turned off and isQuestsPassImmediately is set for the whole run, then both are
    /// restored. Incomplete quests up to and including the target are started, all action stages
    /// are passed at once and progress is saved.
    /// </summary>
    private void PlayQuests(string questID, bool isEventQuests)
    {
        bool debugMode = ResourceManager.GetGeneralSettings().DebugMode;
        ResourceManager.GetGeneralSettings().DebugMode = false;
        isQuestsPassImmediately = true;

        //Здесь необходимо по порядку выйгрыша квестов кинуть команды на старт не завершенных
        if (!isEventQuests)
        {
            // Quests are started in the dictionary's value order; the target itself is started
            // before the break.
            foreach (Quest q in QuestSystem.Instance.AllQuests.Values)
            {
                if (!q.EventsQuest && q.Status != Quest.State.Complete)
                {
                    q.Start();
                }

                if (q.Id.Equals(questID))
                {
                    break;
                }
            }
        }
        else
        {
            // The break below exits only the inner loop, so every pack that contains the target id
            // is processed.
            foreach (var eventPack in QuestSystem.Instance.EventPacks.Values)
            {
                if (eventPack.EventPackQuests.ContainsKey(questID))
                {
                    foreach (Quest q in eventPack.EventPackQuests.Values)
                    {
                        if (q.EventsQuest && q.Status != Quest.State.Complete)
                        {
                            q.Start();            
                        }

                        if (q.Id.Equals(questID))
                        {
                            break;
                        }
                    }
                }
            }
        }

        ActionManager.Instance.PassAllStagesImmediately();

        ResourceManager.GetGeneralSettings().DebugMode = debugMode;
        isQuestsPassImmediately = false;
        StorageController.Instance.SaveAll();
    }

    /// <summary>
    /// Ignored while the match-3 module is active; otherwise the match-3 type is set and the
    /// calendar, daily bonus and garden event queue are refreshed.
    /// </summary>
    public void SceneLoadingFinished()
    {
        if (GameManager.Match3Module.IsActive)
            return;

        UpdateGameStatus(LevelLoadController.Match3Type);

        Calendar.LoadDataFromServer();
        DailyBonus.Refresh();
        GardenSceneGameEventsQueue.IsActive = true;
    }

    /// <summary>
    /// Ignored while the match-3 module is active.
    /// </summary>
    public void SceneLoadingFinishedAnim()
    {
        if (GameManager.Match3Module.IsActive)
            return;

        Roulette.NotifyIconUpdated();
        QuestSystem.Instance.TryRunZeroQuests();

        if (!isSceneOpenedAfterLoading)
        {
            GameServer.Instance.SendAnalyticIEvent("mainSceneOpened");
            isSceneOpenedAfterLoading = true;
        }
    }

    /// <summary>
    /// The day advances before OnQuestCompleted runs, and only when the quest lists "NEXTDAY" and
    /// every quest of the current day is complete. A null quest still broadcasts the completion
    /// events.
    /// </summary>
    public void QuestCompleted(Quest parentQuest)
    {
        if (parentQuest != null)
        {
            if (parentQuest.QuestsOnFinish.Any(x => x.Equals("NEXTDAY")) && QuestSystem.Instance.GetCurrentChapter().GetCurrentDay().IsAllQuestsCompleted())
                QuestSystem.Instance.GetCurrentChapter().NextDay();

            parentQuest.OnQuestCompleted();

            if (parentQuest.Id == "L1D3Q8BirdSeeder")
            {
                AnimalsController.Instance.SpamAnimals(true);
            }
        }

        RaiseEvent(_questCompletedArgs);
        UIMainController.Instance.NotifyActiveWindows(_uiQuestCompletedArgs);

        if (MyShop != null)
        {
            MyShop.UpdateStatus();
        }

        if (FUE != null)
            FUE.ShowGardenSceneFUE();
    }

    /// <summary>
    /// One instance per event type, reused for every broadcast.
    /// </summary>
    private readonly GameEventArgs _questCompletedArgs = new GameEventArgs { eventType = GameEventType.QuestCompleted };
    private readonly UIEventsArgs _uiQuestCompletedArgs = new UIEventsArgs { eventType = UIEventType.QuestCompleted };
    private readonly GameEventArgs _progressLoadedArgs = new GameEventArgs { eventType = GameEventType.ProgressLoaded };

    /// <summary>
    /// Plays a cutscene asset by name, wrapped in a temporary quest. It is ignored without an
    /// ActionManager, with an empty name, or while actions are already running.
    /// </summary>
    public void LoadCustomActions(string assetCustomName)
    {
        if (!ActionManager.HasInstance || string.IsNullOrEmpty(assetCustomName))
            return;
        if (ActionManager.Instance.IsRunning)
            return;

        ActionManager.Instance.Stop(false);
        Quest quest = new Quest(new Day()) { Id = "tempQuest", ActionsOnFinish = assetCustomName };
        ActionManager.Instance.TryPlayCutscene(assetCustomName, quest);
    }

    /// <summary>
    /// Returns 1 when the settings list no levels.
    /// </summary>
    private int GetRandomM3Level(M3TournamentSettings settings)
    {
        List<int> allLevels = settings.GetAllLevels().ToList();

        if (allLevels == null || allLevels.Count < 1)
        {
            return 1;
        }
        // Keeps serving the same stored level until it is marked completed. After that, the
        // completed level is removed from the candidates, so the next random pick differs from it,
        // unless it is the only level.
        int levelId = StorageController.Instance.Progress.InfM3Level;

        if (levelId > 0)
        {
            // A stored level that is not in the list or has no field data is logged, and a new
            // random pick follows. Example: levels [4, 7, 9] with stored 7 marked completed clears
            // the flag and picks from [4, 9].
            if (!allLevels.Contains(levelId) ||
                GameManager.Match3Module.GetFieldData(levelId) == null)
            {
                Debug.LogError("Match3 Level Field Data Is absent " + levelId);
            }
            else
            {
                if (!StorageController.Instance.Progress.InfM3LevelCompleted)
                    return levelId;

                StorageController.Instance.Progress.InfM3LevelCompleted = false;
                if (allLevels.Count > 1)
                    allLevels.Remove(levelId);
            }
        }

        // The integer Random.Range excludes its upper bound, so the index is always valid. The
        // pick is stored in progress but not saved here.
        var rndLevel = UnityEngine.Random.Range(0, allLevels.Count);
        StorageController.Instance.Progress.InfM3Level = allLevels[rndLevel];
        return allLevels[rndLevel];
    }

    /// <summary>
    /// Loads the tournament level settings from the "settings" bundle and returns 1 when they are
    /// missing.
    /// </summary>
    public int GetRandomM3Level()
    {
        M3TournamentSettings settings =
            MonoSingleton<AssetBundlesLoader>.Instance.GetBundleAssetByName<M3TournamentSettings>("settings",
                "M3TournamentsLevels");
        if (settings == null)
        {
            return 1;
        }

        return GetRandomM3Level(settings);
    }
}
