// Stand-in for UnityEngine.AnimationState: the state's name, time and length.
namespace UnityEngine
{
    public class AnimationState
    {
        public string name { get; set; }
        public float time { get; set; }
        public float length { get; set; }

        public static implicit operator bool(AnimationState state)
        {
            return !ReferenceEquals(state, null);
        }
    }
}
