public class ProductMovementSource
{
}
