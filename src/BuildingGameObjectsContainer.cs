using UnityEngine;

/// <summary>
/// Sits on the location's "Locations" object and lists its building objects.
/// </summary>
public class BuildingGameObjectsContainer : MonoBehaviour
{
    public BuildingGameObject[] list = new BuildingGameObject[0];
}
