// Stand-in for UnityEngine.UI.Slider (Unity UI): keeps a value clamped to minValue..maxValue (0..1 by default).
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;

        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
