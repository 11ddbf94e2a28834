public interface IIapProduct
{
}
