/// <summary>
/// Why a product or currency moved, for the product-movement analytics.
/// </summary>
public enum ProductAction
{
    Rewarded
}
