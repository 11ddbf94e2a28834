using System;
using System.Collections.Generic;
using UnityEngine;

namespace GD
{
    /// <summary>
    /// Reuses components' objects: GetObject shows an idle one (or makes one), TakeObject hides it
    /// for later use.
    /// </summary>
    public class MonoPool<T> where T : Component
    {
        private readonly Func<T> _create;
        private readonly Stack<T> _idle = new Stack<T>();

        public MonoPool(Func<T> create)
        {
            _create = create;
        }

        public T GetObject()
        {
            T item = _idle.Count > 0 ? _idle.Pop() : _create();
            item.gameObject.SetActive(true);
            return item;
        }

        public void TakeObject(T item)
        {
            item.gameObject.SetActive(false);
            _idle.Push(item);
        }

        /// <summary>
        /// Destroys the idle objects.
        /// </summary>
        public void ClearPool()
        {
            while (_idle.Count > 0)
            {
                T item = _idle.Pop();
                if (item != null)
                {
                    UnityEngine.Object.Destroy(item.gameObject);
                }
            }
        }
    }
}
