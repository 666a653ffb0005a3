// Stand-in for UnityEngine.UI.Graphic (Unity UI): base of the UI visuals; keeps a colour and gives its RectTransform.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        /// <summary>The transform as a RectTransform (UI objects are made with one), else null.</summary>
        public RectTransform rectTransform => transform as RectTransform;
    }
}
