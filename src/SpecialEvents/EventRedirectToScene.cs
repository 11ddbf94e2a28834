namespace SpecialEvents
{
    /// <summary>
    /// What RedirectToSceneDialog does on confirm: takes the player to the garden, then runs the event's action
    /// once the garden is loaded.
    /// </summary>
    public class EventRedirectToScene
    {
        public const string SCENE = "GardenScene";

        private readonly System.Action _onRedirected;
        private readonly bool _showLoadingScreen;

        public EventRedirectToScene(System.Action onRedirected, bool showLoadingScreen)
        {
            _onRedirected = onRedirected;
            _showLoadingScreen = showLoadingScreen;
        }

        public void Redirect()
        {
            GameController.Instance.GardenSceneGameEventsQueue.Enqueue(new MakeActionGameEvent(_onRedirected,
                () => GameManager.SceneModule.CurrentScene == SCENE && GameManager.SceneModule.LoadingProgress >= 1f));
            GameManager.SceneModule.LoadGameScene(SCENE, _showLoadingScreen);
        }
    }
}
