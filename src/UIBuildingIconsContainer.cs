public class UIBuildingIconsContainer
{
}
