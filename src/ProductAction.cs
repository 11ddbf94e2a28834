public class ProductAction
{
}
