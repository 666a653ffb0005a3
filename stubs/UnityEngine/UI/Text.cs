// Stand-in for UnityEngine.UI.Text (Unity UI): keeps the text shown.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
