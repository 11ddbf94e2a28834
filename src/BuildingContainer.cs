public class BuildingContainer : UnityEngine.Object
{
}
