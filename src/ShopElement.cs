public class ShopElement
{
}
