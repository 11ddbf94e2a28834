using UnityEngine;

/// <summary>
/// A building's interior in the scene, named after its building; it gets an icon in the game UI.
/// </summary>
public class BuildingContainer : MonoBehaviour
{
    public string Name;

    /// <summary>
    /// True once the building of that name is built (Built or Customizeable).
    /// </summary>
    public bool IsAvailable()
    {
        Building building = GameController.Instance.Locations.GetBuildingByName(Name);
        return building != null && building.CurrentState != Building.State.NotBuilt;
    }
}
