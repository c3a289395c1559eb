// Stand-in for Unity's UI (UnityEngine.UI: Image, Text, Slider). Unity is the host and is not rebuilt:
// each keeps what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Unlike Unity's Slider, no clamping to minValue and maxValue happens here.
        /// </summary>
        public float value;
    }
}
