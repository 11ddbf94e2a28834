/// <summary>
/// Where a product or currency movement came from: the action, the trigger and the place it was
/// triggered from.
/// </summary>
public class ProductMovementSource
{
    public ProductAction action;
    public string triggerId;
    public string triggerSourceId;
}
