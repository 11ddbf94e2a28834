public interface ISavesData
{
}
