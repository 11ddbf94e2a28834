/*
 * Exposes an integer percent discount; implementations serialize through a class-activator
 * pseudonym serializer.
 */
using GameDevWare.Serialization;

namespace TriggerOffers
{
	[TypeSerializer(typeof(ClassActivatorPseudonymSerializer))]
	public interface IPercentDiscount
	{
		int PercentDiscount { get; }
	}
}
