/*
 * Holds one location entry in a key-named form: the name, current skin name, a state stored
 * through an int-typed member attribute, and a list of skin entries.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(LocationSaveItemSerializer))]
public class LocationSaveItem
{
	public LocationSaveItem()
	{
	}

	[ExtendedDataMember("name")]
	public string Name { get; set; }

	[ExtendedDataMember("currentskin")]
	public string CurrentSkin { get; set; }

    [IntExtDataMember("state")]
	public Building.State State { get; set; }

    [ExtendedDataMember("Skins")]
	public List<LocationSkinSaveItem> Skins { get; set; }
}
