/*
 * Registers two extra members on the base QuestPackSaveItem serializer: "current" as a bool and
 * "currentday" as an int. Each setter casts the read object back to the property type.
 */
using Assets.Scripts.Quests;

public class QuestSavePackItemSerializer : ExtendedSaveItemSerializer<QuestPackSaveItem>
{
	public QuestSavePackItemSerializer()
	{
		AddDataMember("current", new BoolExtDataMemberSerializer<QuestPackSaveItem>((QuestPackSaveItem x) => x.Current, delegate (QuestPackSaveItem x, object y)
		{
			x.Current = (bool)y;
		}));
		AddDataMember("currentday", new IntExtDataMemberSerializer<QuestPackSaveItem>((QuestPackSaveItem x) => x.CurrentDay, delegate (QuestPackSaveItem x, object y)
		{
			x.CurrentDay = (int)y;
		}));
	}
}
