// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer and TrailRenderer (Unity engine): keep their material and enabled state only.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material m_Material;
        [System.NonSerialized] private bool m_IsInstance;

        public bool enabled = true;

        /// <summary>The shared material; changing it changes every renderer that uses it.</summary>
        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; m_IsInstance = false; }
        }

        /// <summary>
        /// This renderer's own material: as in Unity, the first get replaces the shared material with a
        /// copy named "... (Instance)", so changing it leaves other renderers alone.
        /// </summary>
        public Material material
        {
            get
            {
                if (!m_IsInstance && m_Material != null)
                {
                    m_Material = new Material(m_Material) { name = m_Material.name + " (Instance)" };
                    m_IsInstance = true;
                }
                return m_Material;
            }
            set { m_Material = value; m_IsInstance = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {

        /// <summary>Removes the trail's points (nothing is drawn here).</summary>
        public void Clear()
        {
        }
    }
}
