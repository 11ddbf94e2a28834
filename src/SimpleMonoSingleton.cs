/// <summary>
/// A MonoSingleton also reached under this name (the server event handler uses it).
/// </summary>
public abstract class SimpleMonoSingleton<T> : MonoSingleton<T> where T : SimpleMonoSingleton<T>
{
}
