// Stand-in for UnityEngine.Sprite (Unity engine): a blank placeholder image that has only a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite()
        {
        }
    }
}
