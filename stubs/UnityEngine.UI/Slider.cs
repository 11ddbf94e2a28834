// Stand-in for UnityEngine.UI.Slider: a value kept between minValue and maxValue (0..1 unless set); a change raises onValueChanged.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [System.Serializable]
        public class SliderEvent : Events.UnityEvent<float>
        {
        }

        private float m_Value;

        [SerializeField] private RectTransform m_HandleRect;

        public RectTransform handleRect
        {
            get { return m_HandleRect; }
            set { m_HandleRect = value; }
        }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>
        /// Changing either bound leaves value as it is here, while Unity's Slider clamps value
        /// again to the new range.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get { return m_Value; }
            set
            {
                float old = m_Value;
                m_Value = Mathf.Clamp(value, minValue, maxValue);
                if (old != m_Value) onValueChanged.Invoke(m_Value);
            }
        }
    }
}
