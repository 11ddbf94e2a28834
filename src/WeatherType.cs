/// <summary>
/// Weather kinds; None is listed last, so the default zero value is Rain.
/// </summary>
public enum WeatherType
{
    Rain,
    Snow,
    None
}
