// Stand-in for UnityEngine.AudioClip and AudioSource: nothing is heard here.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Nothing is heard here, and a one-shot keeps no state.</summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}
