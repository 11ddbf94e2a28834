/*
 * A ScriptableObject that maps string ids to lose-life sprites loaded from asset bundles.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Lives/Lives art Database")]
public class LivesArtDatabase : ScriptableObject
{
	[System.Serializable]
	public class LivesArtObject
	{
		public string id;

		public AssetBundleSprite loseLifeSprite;
	}

	public LivesArtObject[] livesSprites;

	public Sprite GetLoseLifeSprite(string spriteID)
	{
		// Linear search for an exact id match; it returns null when no entry matches.
		for (int i = 0; i < livesSprites.Length; i++)
		{
			if (string.Equals(spriteID, livesSprites[i].id))
			{
				return livesSprites[i].loseLifeSprite.GetSource();
			}
		}
		return null;
	}
}
