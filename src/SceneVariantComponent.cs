using UnityEngine;

/// <summary>
/// Shows one of two scene variants by whether the named building is built.
/// </summary>
public class SceneVariantComponent : MonoBehaviour
{
    public string buildingName;

    public GameObject builtVariant;

    public GameObject notBuiltVariant;

    public void UpdateSceneVariant()
    {
        Building building = string.IsNullOrEmpty(buildingName) ? null : GameController.Instance.Locations.GetBuildingByName(buildingName);
        bool built = building != null && building.CurrentState != Building.State.NotBuilt;
        if (builtVariant != null)
        {
            builtVariant.SetActive(built);
        }
        if (notBuiltVariant != null)
        {
            notBuiltVariant.SetActive(!built);
        }
    }
}
