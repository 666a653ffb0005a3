// Stand-in for TMPro.TMP_Text (TextMesh Pro): base of the TextMesh Pro texts; keeps the text shown.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
    }
}
