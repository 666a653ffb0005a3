// Stand-in for UnityEngine.Gizmos (Unity engine): editor drawing; keeps the colour and draws nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireCube(Vector3 center, Vector3 size) { }

    }
}
