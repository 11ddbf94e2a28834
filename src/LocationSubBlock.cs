/*
 * Groups saved buildings under one building state; the state's attribute names int as its stored
 * type.
 */
using System.Collections.Generic;
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<LocationSubBlock>))]
public class LocationSubBlock
{
    [ExtendedDataMember("s", typeof(int))]
    public Building.State State { get; set; }
    [ExtendedDataMember("b")]
    public List<LocationSaveItem2> Buildings { get; set; }
}
