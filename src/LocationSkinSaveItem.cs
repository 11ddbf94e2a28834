/*
 * Holds a single skin name under the key "skin".
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(LocationSkinSaveItemSerializer))]
public class LocationSkinSaveItem
{
	[ExtendedDataMember("skin")]
	public string skin;

	public LocationSkinSaveItem()
	{
	}
}
