/*
 * Holds one quest entry in a key-named form: an id, a status and end time stored through int-typed
 * member attributes, a timed building name and a total duration.
 */
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(QuestSaveItemSerializer))]
public class QuestSaveItem 
{
	public QuestSaveItem()
	{
	}

    [ExtendedDataMember("id")]
    public string Id { get; set; }

    [IntExtDataMember("status")]
    public Quest.State Status { get; set; }

    [ExtendedDataMember("timedbuilding")]
    public string TimedBuilding { get; set; }

    [IntExtDataMember("endtime")]
    public int EndTime { get; set; }

    [IntExtDataMember("durationtotal")]
    public int DurationTotal { get; set; }
}
