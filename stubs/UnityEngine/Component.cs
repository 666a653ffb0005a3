// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject; the GetComponent family forwards to it.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject e_GameObject;

        public GameObject gameObject
        {
            get { return e_GameObject; }
        }

        public Transform transform
        {
            get { return e_GameObject.transform; }
        }

        public string tag
        {
            get { return e_GameObject.tag; }
            set { e_GameObject.tag = value; }
        }

        internal override string EngineGetName() { return e_GameObject.name; }
        internal override void EngineSetName(string _Name) { e_GameObject.name = _Name; }

        /// <summary>
        /// Unity's Component also has GetComponents, GetComponentInParent, TryGetComponent and
        /// CompareTag; of that family only these four lookups exist here.
        /// </summary>
        public T GetComponent<T>() { return e_GameObject.GetComponent<T>(); }
        public Component GetComponent(System.Type type) { return e_GameObject.GetComponent(type); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return e_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return e_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }
}
