/*
 * Holds tournament progress under one-letter keys: two counters, a frozen flag and previous scores
 * kept as a string.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<M3TournamentSaveItem>))]
public class M3TournamentSaveItem
{
	[ExtendedDataMember("a")]
	public int Add { get; set; }

	[ExtendedDataMember("l")]
	public int Levels { get; set; }

	[ExtendedDataMember("p")]
	public string PrevScores { get; set; }

	[ExtendedDataMember("f")]
	public bool Frozen { get; set; }
}
