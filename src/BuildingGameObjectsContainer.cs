public class BuildingGameObjectsContainer
{
}
