/// <summary>
/// Dialog type that adds no behaviour of its own to BaseDialog.
/// </summary>
public class IslandStartDialog : BaseDialog {}
