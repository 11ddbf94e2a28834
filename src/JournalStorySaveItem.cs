/*
 * Serializable record holding one journal story's string id; it has no logic.
 */
using System;

[Serializable]
public class JournalStorySaveItem
{
	public string id;
}
