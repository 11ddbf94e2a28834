/// <summary>
/// Adds a "state" member to the base LocationSaveItem serializer, storing Building.State as an int.
/// After reading, it removes null entries from Skins, so the loaded list holds only real skin
/// records.
/// </summary>
public class LocationSaveItemSerializer : ExtendedSaveItemSerializer<LocationSaveItem>
{
	public LocationSaveItemSerializer()
	{
		AddDataMember("state", new EnumExtDataMemberSerializer<LocationSaveItem>((LocationSaveItem x) => (int)x.State, delegate (LocationSaveItem x, object y)
		{
			// The setter casts the object it receives straight to Building.State.
			x.State = (Building.State)y;
		}, typeof(Building.State)));
	}

	public override object Deserialize(GameDevWare.Serialization.IJsonReader reader)
	{
		LocationSaveItem locationSaveItem = base.Deserialize(reader) as LocationSaveItem;
		if (locationSaveItem != null && locationSaveItem.Skins != null)
		{
			// Null elements appear when a skin entry reads as null. They are dropped in place.
			locationSaveItem.Skins.RemoveAll((LocationSkinSaveItem x) => x == null);
		}
		return locationSaveItem;
	}
}
