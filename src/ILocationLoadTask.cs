/*
 * Load-task contract that accepts location assets and a location part setting.
 */
using UnityEngine;

public interface ILocationLoadTask
{
    void AddLocationAsset(BaseLocationAsset locationAsset);
    void SetLocationPart(LocationAssetsHolder.LocationPart part);
}
