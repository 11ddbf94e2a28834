/*
 * Advertising placements with explicit codes 10 to 16, and 20 for multi-offer packs.
 */
namespace SpecialEvents.Advertising
{
	public enum Placement
	{
		Journal = 10,
		GameUI = 11,
		ReplayLevel = 12,
		PreLevel = 13,
		OutOfMoves = 14,
		GetMoreLives = 15,
		BankExit = 16,
		MultiOfferPack = 20
	}
}
