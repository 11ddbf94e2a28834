/// <summary>
/// An object a UnityPool can hand out.
/// </summary>
public interface IUnityPoolable
{
}
