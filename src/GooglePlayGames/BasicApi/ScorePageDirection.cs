/*
 * Score page direction; Forward is one, and Backward follows as two.
 */
namespace GooglePlayGames.BasicApi
{
	public enum ScorePageDirection
	{
		Forward = 1,
		Backward,
	}
}
