/*
 * Serializable record holding one journal friend's string id; it has no logic.
 */
using System;

[Serializable]
public class JournalFriendSaveItem
{
	public string id;
}
