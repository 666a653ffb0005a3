// Stand-in for UnityEngine.RectTransform (Unity engine): a Transform that also keeps its UI anchors and size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
    }
}
