/*
 * Minimal string store: check existence, read the string, or overwrite it.
 */
namespace SpecialEvents.DataProviding
{
    public interface IDataStorage
    {
        bool IsDataExists();

        string GetData();

        void SetData(string data);
    }
}
