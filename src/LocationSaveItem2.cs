/*
 * Holds one building's save id, current skin index and purchased-skin bitmask, tagged with array
 * indices 0, 1 and 2.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ClassToArraySerializer<LocationSaveItem2>))]
public class LocationSaveItem2
{
	public LocationSaveItem2()
	{
	}

    [SerializeArrayIndex(0)]
    public int SaveId { get; set; }

    [SerializeArrayIndex(1)]
    public int CurrentSkin { get; set; }

    [SerializeArrayIndex(2)]
    public int BoughtSkins { get; set; }
}
