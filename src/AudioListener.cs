/*
 * Keeps its GameObject alive across scene loads from Start onwards.
 */
using UnityEngine;

public class AudioListener : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(this);
    }
}
