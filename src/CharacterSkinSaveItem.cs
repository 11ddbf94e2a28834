/*
 * Save record for one character skin. Id, IsAvailable and Locked are stored under the short JSON
 * keys "i", "a" and "u".
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<CharacterSkinSaveItem>))]
public class CharacterSkinSaveItem
{
	[ExtendedDataMember("i")]
	public string Id { get; set; }

	[ExtendedDataMember("a")]
	public bool IsAvailable { get; set; }

	[ExtendedDataMember("u")]
	public bool Locked { get; set; }
}
