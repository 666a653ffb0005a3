// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, tag; prefab assets through CreatePrefab.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> e_Components = new List<Component>();
        internal bool e_ActiveSelf = true;
        internal bool e_IsAsset;
        internal bool e_DontDestroy;

        /// <summary>
        /// Any string is accepted as a tag in this stub; Unity gives an error when the tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        /// <summary>A Transform-derived type in the list (RectTransform) is used instead of the Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = typeof(Transform);
            foreach (Type t in components)
            {
                if (typeof(Transform).IsAssignableFrom(t))
                    transformType = t;
            }
            EngineAttach(transformType);
            EngineLoop.s_GameObjects.Add(this);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
            }
        }

        /// <summary>Not Unity: a GameObject that is an asset (a prefab): never awake or updated, not found, kept by LoadScene.</summary>
        public static GameObject CreatePrefab(string name)
        {
            var prefab = new GameObject(name);
            prefab.e_IsAsset = true;
            return prefab;
        }

        public Transform transform
        {
            get { return (Transform)e_Components[0]; }
        }

        public bool activeSelf
        {
            get { return e_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return e_ActiveSelf && (ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (e_ActiveSelf == value)
                return;
            e_ActiveSelf = value;
            EngineLoop.Refresh(this);
        }

        #region Components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (!componentType.IsInstanceOfType(transform))
                    transform.EngineReplaceWith((Transform)EngineLoop.NewComponent(componentType));
                return transform;
            }
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (needed != null && ReferenceEquals(GetComponent(needed), null))
                        AddComponent(needed);
                }
            }
            Component component = EngineAttach(componentType);
            if (component is MonoBehaviour)
                EngineLoop.RefreshBehaviour((MonoBehaviour)component);
            return component;
        }

        /// <summary>Creates and registers a component without running any message.</summary>
        internal Component EngineAttach(Type _Type)
        {
            Component component = EngineLoop.NewComponent(_Type);
            component.e_GameObject = this;
            e_Components.Add(component);
            EngineLoop.Register(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in e_Components)
            {
                if (type.IsInstanceOfType(c))
                    return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            CollectInChildren(found, includeInactive, false);
            return found.ToArray();
        }

        /// <summary>Depth first, this object first; inactive objects (and their children) are skipped unless asked.</summary>
        private bool CollectInChildren<T>(List<T> _Found, bool _IncludeInactive, bool _FirstOnly)
        {
            if (!_IncludeInactive && !activeInHierarchy)
                return false;
            foreach (Component c in e_Components)
            {
                if (c is T)
                {
                    _Found.Add((T)(object)c);
                    if (_FirstOnly)
                        return true;
                }
            }
            Transform t = transform;
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i).gameObject.CollectInChildren(_Found, _IncludeInactive, _FirstOnly))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
