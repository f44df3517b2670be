// Stand-in for Unity UI (UnityEngine.UI): nothing is drawn; each control keeps its value.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour { public float value; }
    public class Toggle : MonoBehaviour { public bool isOn; }
    public class Text : MonoBehaviour { public string text; }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
