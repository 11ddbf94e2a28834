using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene object of a building; each skin is a child object named after the skin.
/// </summary>
public class BuildingGameObject : MonoBehaviour
{
    public string buildingName;

    public List<GameObject> buildingSkins = new List<GameObject>();
}
