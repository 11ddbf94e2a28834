using GameDevWare.Serialization;

/// <summary>
/// One booster's count and the end (Unix seconds) of its unlimited use; the type is saved as an int.
/// </summary>
[TypeSerializer(typeof(ExtendedSaveItemSerializer<BoostsV3SaveItem>))]
public class BoostsV3SaveItem
{
    [ExtendedDataMember("t")]
    public int Type { get; set; }

    [ExtendedDataMember("c")]
    public int Count { get; set; }

    [ExtendedDataMember("e")]
    private int _endInfinity;

    public BoosterType GetBoosterType()
    {
        return (BoosterType)Type;
    }

    public int GetEndInfinity()
    {
        return _endInfinity;
    }

    public void SetEndInfinity(int time)
    {
        _endInfinity = time;
    }
}
