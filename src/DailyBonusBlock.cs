/*
 * Plain save record of daily bonus counters. Each value is an int stored under a short JSON key,
 * and the class has no logic.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<DailyBonusBlock>))]
public class DailyBonusBlock
{
	[ExtendedDataMember("dc")]
	public int DaysCounter { get; set; }

	[ExtendedDataMember("lrd")]
	public int LastRewardDay { get; set; }

	[ExtendedDataMember("ldu")]
	public int LastDateUpdated { get; set; }

	[ExtendedDataMember("erid")]
	public int ExtraRewardId { get; set; }
}
