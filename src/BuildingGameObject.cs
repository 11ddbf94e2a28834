public class BuildingGameObject
{
}
