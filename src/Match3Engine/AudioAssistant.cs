namespace Match3Engine
{
    /// <summary>
    /// Plays the game's sound effects by clip name once the sound bank is loaded (no audible
    /// effect here: the last clip played is kept).
    /// </summary>
    public class AudioAssistant : MonoSingleton<AudioAssistant>
    {
        public bool SoundsLoaded { get; private set; }
        public string LastShot { get; private set; }

        public void LoadSounds()
        {
            SoundsLoaded = true;
        }

        public void Shot(string clipName, float delay = 0f)
        {
            if (SoundsLoaded && !string.IsNullOrEmpty(clipName))
            {
                LastShot = clipName;
            }
        }
    }
}
