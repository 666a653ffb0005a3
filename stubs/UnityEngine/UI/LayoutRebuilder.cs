// Stand-in for UnityEngine.UI.LayoutRebuilder (Unity UI): there is no layout here, so rebuilding does nothing.
namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
