using UnityEngine;

/// <summary>
/// The main camera's weather holder: weather particles are created under it.
/// </summary>
public class WeatherController : MonoBehaviour
{
}
