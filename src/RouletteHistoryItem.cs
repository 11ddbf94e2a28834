/*
 * Holds one roulette id's spin counts. FreeSpins is what is left to spend and SpinsUsed is the
 * total spent. Purchased and TournamentRewards count unspent spins from those sources, since
 * RouletteBlock decrements them as it consumes spins. Outside the class, Id can be set only
 * through the constructor.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<RouletteHistoryItem>))]
public class RouletteHistoryItem
{
	public RouletteHistoryItem()
	{
	}

	public RouletteHistoryItem(string id)
	{
		Id = id;
	}

	[ExtendedDataMember("i")]
	public string Id { get; private set; }

	[ExtendedDataMember("f")]
	public int FreeSpins { get; set; }

	[ExtendedDataMember("u")]
	public int SpinsUsed { get; set; }

	[ExtendedDataMember("p")]
	public int Purchased { get; set; }

	[ExtendedDataMember("t")]
	public int TournamentRewards { get; set; }
}
