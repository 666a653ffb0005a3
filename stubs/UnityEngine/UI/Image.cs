// Stand-in for UnityEngine.UI.Image (Unity UI): keeps the sprite shown and the fill amount.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
    }
}
