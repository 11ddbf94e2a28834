/*
 * Each frame, reads a float parameter from the animator, multiplies it by _koef and writes the
 * result to a float property on the renderer's material, so a _koef of 2 and a parameter of 0.5
 * write 1. References left unset fall back to components on the same object, and if either is
 * still missing, nothing is written.
 */
using UnityEngine;

public class CarWheelController : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    [SerializeField] private Renderer _renderer;
    [SerializeField, Tooltip("FLOAT")] private string _animatorPropertyName = string.Empty;
    [SerializeField, Tooltip("FLOAT")] private string _materialPropertyName = string.Empty;
    [SerializeField] private float _koef = 1;

    private void Awake()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        if (_renderer == null)
        {
            _renderer = GetComponent<Renderer>();
        }
    }

    private void Update()
    {
        if (_animator == null || _renderer == null)
            return;

        var speed = _koef * _animator.GetFloat(_animatorPropertyName);
        // Reading .material gives this renderer its own material instance, so other renderers that
        // share the asset keep their value.
        _renderer.material.SetFloat(_materialPropertyName, speed);
    }
}
