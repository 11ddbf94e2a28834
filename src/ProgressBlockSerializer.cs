/*
 * After ProgressData is read, LastUpdateTime is set to the stored SaveTime. Whatever
 * LastUpdateTime held after reading is discarded.
 */
using GameDevWare.Serialization;

public class ProgressBlockSerializer : ExtendedSaveItemSerializer<ProgressData>
{
	public override object Deserialize(IJsonReader reader)
	{
		ProgressData progressData = base.Deserialize(reader) as ProgressData;
		if (progressData != null)
		{
			progressData.LastUpdateTime = progressData.SaveTime;
		}
		return progressData;
	}
}
