/*
 * Serializable record holding a single integer fragment id; it has no logic.
 */
using System;

[Serializable]
public class HistoricalFragmentSaveItem
{
	public int id;
}
