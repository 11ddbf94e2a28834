public class DefaultSessionUpdater : IUpdater
{
}
