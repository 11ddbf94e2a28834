public class ControlledSessionUpdater : IUpdater
{
}
