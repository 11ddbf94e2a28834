using System.Collections.Generic;
using UnityEngine;

namespace Match3Engine.Core
{
    /// <summary>
    /// A node of the board tree: slots hold chips and other elements, a chip may hold nested
    /// elements. Children keep their insertion order; index 0 is the front.
    /// </summary>
    public abstract class Element : MonoBehaviour
    {
        [SerializeField] private TileAudioFXData _audioFXData = new TileAudioFXData();
        [SerializeField] protected Animation _animation;

        private readonly List<Element> _childs = new List<Element>();

        public virtual Element Parent { get; set; }

        public virtual int X
        {
            get { return Parent != null ? Parent.X : -1; }
        }

        public virtual int Y
        {
            get { return Parent != null ? Parent.Y : -1; }
        }

        public TileAudioFXData AudioFXData
        {
            get { return _audioFXData; }
        }

        /// <summary>
        /// The name of the element's mechanic (its effects and settings).
        /// </summary>
        public virtual string MechSetName
        {
            get { return GetType().Name; }
        }

        /// <summary>
        /// The assets of the element's mechanic: the set kept on its prefab (the event tiles carry
        /// theirs), else the mechanic's own under Match3/Mechanics/{MechSetName}.
        /// </summary>
        public MechanicSet MechSet
        {
            get { return GetComponent<MechanicSet>() ?? Resources.Load<MechanicSet>("Match3/Mechanics/" + MechSetName); }
        }

        /// <summary>
        /// Cleared off the board by a clear (not a match); true when the element reacted. A bare
        /// element has nothing to clear.
        /// </summary>
        public virtual bool OnClear()
        {
            return false;
        }

        /// <summary>
        /// Shown lit (a hint or a booster target); an element without highlight art shows nothing.
        /// </summary>
        public virtual void OnHighlight(float duration, float delay = 0, float fadePower = 0.7f)
        {
        }

        public virtual void OnUnHighlight(float duration, float delay = 0)
        {
        }

        /// <summary>
        /// One field update; an element that does not move has nothing to do.
        /// </summary>
        public virtual void OnUpdate(float deltaTime)
        {
        }

        /// <summary>
        /// Moves the element here from its old parent; its transform keeps the world position.
        /// </summary>
        public virtual void Insert(Element element, int index = 0)
        {
            if (element.Parent != null)
            {
                element.Parent.Remove(element);
            }
            _childs.Insert(Mathf.Clamp(index, 0, _childs.Count), element);
            element.Parent = this;
            element.transform.SetParent(transform, true);
        }

        public virtual void Remove(Element element)
        {
            if (_childs.Remove(element))
            {
                element.Parent = null;
                element.OnRemoved(this);
            }
        }

        /// <summary>
        /// Called on the element once it has been taken out of fromElement.
        /// </summary>
        public virtual void OnRemoved(Element fromElement)
        {
        }

        public virtual Element GetChild(bool last = false)
        {
            if (_childs.Count == 0)
            {
                return null;
            }
            return last ? _childs[_childs.Count - 1] : _childs[0];
        }

        /// <summary>
        /// The first child of type T, searched from the back when last is set.
        /// </summary>
        public virtual T GetChild<T>(bool last = false) where T : Element
        {
            for (int i = 0; i < _childs.Count; i++)
            {
                T item = _childs[last ? _childs.Count - 1 - i : i] as T;
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        public virtual List<Element> GetChilds()
        {
            return _childs;
        }
    }
}
