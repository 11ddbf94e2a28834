/*
 * Groups quest save ids under one quest state; the state's attribute names int as its stored type.
 */
using System.Collections.Generic;
using Assets.Scripts.Quests;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<QuestSubBlock>))]
public class QuestSubBlock
{
    [ExtendedDataMember("s", typeof(int))]
    public Quest.State State;    
    [ExtendedDataMember("q")]
    public List<int> Quests;
}
