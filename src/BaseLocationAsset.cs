using UnityEngine;

/// <summary>
/// An object of a location's loaded assets.
/// </summary>
public class BaseLocationAsset : MonoBehaviour
{
}
