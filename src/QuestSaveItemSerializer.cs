/*
 * Registers three extra members on top of the base QuestSaveItem serializer: "status" stores
 * Quest.State as an int, while "endtime" and "durationtotal" are ints. Each has a getter delegate
 * and a setter delegate that casts the read object back to the property type.
 */
using Assets.Scripts.Quests;

public class QuestSaveItemSerializer : ExtendedSaveItemSerializer<QuestSaveItem>
{
	public QuestSaveItemSerializer()
	{
		AddDataMember("status", new EnumExtDataMemberSerializer<QuestSaveItem>((QuestSaveItem x) => (int)x.Status, delegate (QuestSaveItem x, object y)
		{
			x.Status = (Quest.State)y;
		}, typeof(Quest.State)));
		AddDataMember("endtime", new IntExtDataMemberSerializer<QuestSaveItem>((QuestSaveItem x) => x.EndTime, delegate (QuestSaveItem x, object y)
		{
			x.EndTime = (int)y;
		}));
		AddDataMember("durationtotal", new IntExtDataMemberSerializer<QuestSaveItem>((QuestSaveItem x) => x.DurationTotal, delegate (QuestSaveItem x, object y)
		{
			x.DurationTotal = (int)y;
		}));
	}
}
