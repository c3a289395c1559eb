// Stand-in for Unity's UI (UnityEngine.UI: Image, Text, Slider). Unity is the host and is not rebuilt:
// each keeps what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue = 0f;
        public float maxValue = 1f;
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}
