// Stand-in for UnityEngine.Material (Unity engine): a blank placeholder that keeps a name and a colour.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        /// <summary>A placeholder material with this name.</summary>
        public Material(string name)
        {
            this.name = name;
        }

        /// <summary>A copy of the source's name and colour.</summary>
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }
}
