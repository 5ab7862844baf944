// Stand-in for TextMesh Pro (TMPro), which no registry serves: the text component with its font
// asset and material, the members the game's scripts use.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
        public Material fontMaterial = new Material();
    }

    public class TextMeshProUGUI : TMP_Text { }
}
