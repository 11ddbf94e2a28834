public class TileAudioFXData
{
}
