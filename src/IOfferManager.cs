public interface IOfferManager
{
}
