using UnityEngine;

public class BaseDialog : MonoBehaviour
{
    protected virtual void OnOpen(params object[] param)
    {
    }

    public virtual void Close()
    {
    }
}
