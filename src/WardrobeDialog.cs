/// <summary>
/// The wardrobe: the collection items by category. Opened with a category and an element id, it shows that
/// category with the element selected.
/// </summary>
public class WardrobeDialog : BaseDialog
{
    public string Category { get; private set; }
    public string ElementId { get; private set; }

    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        bool given = param != null && param.Length > 1;
        Category = given ? param[0].ToString() : null;
        ElementId = given ? param[1].ToString() : null;
    }
}
