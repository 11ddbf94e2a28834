/*
 * A viewed offer id with the offer version, saved under keys "id" and "ov"; only the version can
 * be changed.
 */
using GameDevWare.Serialization;

[TypeSerializer(typeof(IAPHistoryViewedOfferSerializer))]
public class IAPHistoryViewedOffer
{
	[ExtendedDataMember("id")]
	public string Id { get; private set; }

	[ExtendedDataMember("ov")]
	public int OfferVersion { get; set; }

	public IAPHistoryViewedOffer()
	{
	}

	public IAPHistoryViewedOffer(string id, int offerVersion)
	{
		Id = id;
		OfferVersion = offerVersion;
	}
}
