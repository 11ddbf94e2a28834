using Match3Engine;

/// <summary>
/// An element whose edges depend on its neighbours; refreshed once the board is built.
/// </summary>
public interface IBorder
{
    void RefreshBorders(Match3Field field);
}
