/*
 * Holds one quest pack entry in a key-named form: its name, a current flag, the current day, and
 * two lists of quest entries, regular and event.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using GameDevWare.Serialization;
using UnityEngine;

[TypeSerializer(typeof(QuestSavePackItemSerializer))]
public class QuestPackSaveItem
{
	public QuestPackSaveItem()
	{
	}

	[ExtendedDataMember("name")]
	public string Name { get; set; }

	[BoolExtDataMember("current")]
	public bool Current { get; set; }

    [IntExtDataMember("currentday")]
	public int CurrentDay { get; set; }

	[ExtendedDataMember("Quests")]
	public List<QuestSaveItem> Quests { get; set; }

    [ExtendedDataMember("EventPackQuests")]
	public List<QuestSaveItem> EventPackQuests { get; set; }
}
