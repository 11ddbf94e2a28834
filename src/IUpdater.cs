public interface IUpdater
{
}
