using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game UI's interior icons, one child object per building container name.
/// </summary>
public class UIBuildingIconsContainer : MonoBehaviour
{
    private readonly Dictionary<string, GameObject> _icons = new Dictionary<string, GameObject>();

    private readonly Dictionary<string, BuildingContainer> _containers = new Dictionary<string, BuildingContainer>();

    /// <summary>
    /// A container with a name seen before takes over that icon; a new icon starts hidden.
    /// </summary>
    public void AddInteriorIcon(BuildingContainer container)
    {
        GameObject icon;
        if (!_icons.TryGetValue(container.Name, out icon) || icon == null)
        {
            icon = new GameObject(container.Name);
            icon.transform.SetParent(transform, false);
            icon.SetActive(false);
            _icons[container.Name] = icon;
        }
        _containers[container.Name] = container;
    }

    /// <summary>
    /// Shows the icons of available containers (all of them when showAll) and hides the rest.
    /// </summary>
    public void UpdateInteriorIcons(bool showAll)
    {
        foreach (KeyValuePair<string, GameObject> pair in _icons)
        {
            BuildingContainer container = _containers[pair.Key];
            if (pair.Value != null)
            {
                pair.Value.SetActive(container != null && (showAll || container.IsAvailable()));
            }
        }
    }

    public void DisableInteriorIcons()
    {
        foreach (GameObject icon in _icons.Values)
        {
            if (icon != null)
            {
                icon.SetActive(false);
            }
        }
    }
}
