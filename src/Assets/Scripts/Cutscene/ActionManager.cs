namespace Assets.Scripts.Cutscene
{
    public class ActionManager
    {
    }
}
