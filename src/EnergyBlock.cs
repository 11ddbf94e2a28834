/*
 * Plain save record of energy values and timers. Each is an int stored under a short JSON key, and
 * the class has no logic.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(ExtendedSaveItemSerializer<EnergyBlock>))]
public class EnergyBlock
{
	[ExtendedDataMember("enrg")]
	public int Energy { get; set; }

	[ExtendedDataMember("ield")]
	public int InfEnergyLeftDuration { get; set; }

	[ExtendedDataMember("ieed")]
	public int InfEnergyEndTime { get; set; }

	[ExtendedDataMember("nert")]
	public int NextEnergyRecoveryTime { get; set; }
}
