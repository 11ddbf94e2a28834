public class MyShopController : IGameUnit
{
}
