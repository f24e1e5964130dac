// Stand-in for TextMesh Pro (TMPro): a text that keeps its string; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
