/*
 * Save record for one historical photo: its Id plus Frags, a 64-bit mask of its unlocked
 * fragments.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<HistoricalPhotoSaveItem>))]
public class HistoricalPhotoSaveItem
{
	[ExtendedDataMember("i")]
	public string Id { get; set; }

	[ExtendedDataMember("f")]
	public long Frags { get; set; }
}
