/*
 * Holds a quest save id and status, tagged with a 12-bit mask at offset 4 and a 4-bit mask at
 * offset 0.
 */
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ClassToIntSerializer<QuestSaveItem2>))]
public class QuestSaveItem2
{
	public QuestSaveItem2()
	{
	}

    [SerializeMask(SerializeMaskAttribute.MASK_12_BIT, 4)]
    public int SaveId { get; set; }

    [SerializeMask(SerializeMaskAttribute.MASK_4_BIT, 0)]
    public Quest.State Status { get; set; }
}
