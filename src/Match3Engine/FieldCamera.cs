using System;
using System.Collections;
using UnityEngine;

namespace Match3Engine
{
    /// <summary>
    /// The camera the board and the HUD render through; it shows a board built hidden (at zero
    /// scale).
    /// </summary>
    public class FieldCamera : MonoSingleton<FieldCamera>
    {
        [SerializeField] private Camera _camera;

        // The first letter is the Cyrillic 'С' (U+0421), as LevelLoadController spells it.
        public Camera Сamera
        {
            get { return _camera; }
        }

        protected override void Init()
        {
            base.Init();
            if (_camera == null)
            {
                _camera = gameObject.AddComponent<Camera>();
            }
        }

        /// <summary>
        /// Scales the live board up to full size; onShown runs after delay seconds.
        /// </summary>
        public void ShowField(Action onShown = null, float delay = 0f)
        {
            Match3Field field = GameManager.Match3Module.FieldManager.Match3Field;
            if (field != null)
            {
                field.transform.localScale = Vector3.one;
            }
            if (delay > 0f)
            {
                StartCoroutine(InvokeLater(onShown, delay));
            }
            else if (onShown != null)
            {
                onShown();
            }
        }

        private static IEnumerator InvokeLater(Action action, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (action != null)
            {
                action();
            }
        }
    }
}
