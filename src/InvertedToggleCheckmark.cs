/*
 * Shows this object when given false and hides it when given true, inverting a toggle's checkmark.
 */
using UnityEngine;

public class InvertedToggleCheckmark : MonoBehaviour
{
    public void Invert(bool toggle)
    {
        gameObject.SetActive(!toggle);
    }
}
