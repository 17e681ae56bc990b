// Stand-in for the engine's text component (TMPro): holds the text it would draw.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
