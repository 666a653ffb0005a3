// Stand-in for UnityEngine.Transform (Unity engine): keeps local position, rotation, scale and the parent/child tree;
// world values are computed through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 e_LocalPosition = Vector3.zero;
        private Quaternion e_LocalRotation = Quaternion.identity;
        private Vector3 e_LocalScale = Vector3.one;
        private Transform e_Parent;
        private readonly List<Transform> e_Children = new List<Transform>();

        protected Transform()
        {
        }

        #region Local and world values

        public Vector3 localPosition
        {
            get { return e_LocalPosition; }
            set { e_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return e_LocalRotation; }
            set { e_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return e_LocalScale; }
            set { e_LocalScale = value; }
        }

        public Vector3 position
        {
            get
            {
                if (ReferenceEquals(e_Parent, null))
                    return e_LocalPosition;
                // The world position is the parent's position plus the parent's rotation applied
                // to the local position, scaled axis by axis by the parent's lossyScale. Unity
                // multiplies full matrices instead. So the results differ wherever an ancestor's
                // rotation lies between non-uniform scales, a case in which Unity shows skew.
                return e_Parent.position + e_Parent.rotation * Vector3.Scale(e_Parent.lossyScale, e_LocalPosition);
            }
            set
            {
                if (ReferenceEquals(e_Parent, null))
                    e_LocalPosition = value;
                else
                    e_LocalPosition = InverseScale(Quaternion.Inverse(e_Parent.rotation) * (value - e_Parent.position), e_Parent.lossyScale);
            }
        }

        public Quaternion rotation
        {
            get { return ReferenceEquals(e_Parent, null) ? e_LocalRotation : e_Parent.rotation * e_LocalRotation; }
            set { e_LocalRotation = ReferenceEquals(e_Parent, null) ? value : Quaternion.Inverse(e_Parent.rotation) * value; }
        }

        /// <summary>
        /// This is only the per-axis product of local scales up the tree, and every rotation is
        /// ignored. Unity's lossyScale takes rotated parents into account, so a rotated,
        /// non-uniformly scaled ancestor gives values here that Unity would not.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return ReferenceEquals(e_Parent, null) ? e_LocalScale : Vector3.Scale(e_Parent.lossyScale, e_LocalScale); }
        }

        /// <summary>
        /// In Unity, forward, right and up can also be set to turn the transform, but here they are
        /// read-only.
        /// </summary>
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        private static Vector3 InverseScale(Vector3 _Value, Vector3 _Scale)
        {
            return new Vector3(_Scale.x == 0f ? 0f : _Value.x / _Scale.x, _Scale.y == 0f ? 0f : _Value.y / _Scale.y, _Scale.z == 0f ? 0f : _Value.z / _Scale.z);
        }

        #endregion

        #region Hierarchy

        public Transform parent
        {
            get { return e_Parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return e_Children.Count; }
        }

        /// <summary>
        /// An out-of-range index throws the list's ArgumentOutOfRangeException here, whereas Unity
        /// throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return e_Children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            if (!ReferenceEquals(e_Parent, null))
                e_Parent.e_Children.Remove(this);
            e_Parent = parent;
            if (!ReferenceEquals(parent, null))
            {
                parent.e_Children.Add(this);
                if (parent.gameObject.e_IsAsset)
                    MarkAsset(this);
            }
            if (worldPositionStays)
            {
                rotation = worldRotation;
                e_LocalScale = ReferenceEquals(parent, null) ? worldScale : InverseScale(worldScale, parent.lossyScale);
                position = worldPosition;
            }
            EngineLoop.Refresh(gameObject);
        }

        private static void MarkAsset(Transform _Transform)
        {
            _Transform.gameObject.e_IsAsset = true;
            foreach (Transform child in _Transform.e_Children)
                MarkAsset(child);
        }

        /// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.e_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (ReferenceEquals(next, null))
                    return null;
                current = next;
            }
            return current;
        }

        #endregion

        #region Engine use

        internal void EngineSetLocal(Vector3 _Position, Quaternion _Rotation, Vector3 _Scale)
        {
            e_LocalPosition = _Position;
            e_LocalRotation = _Rotation;
            e_LocalScale = _Scale;
        }

        /// <summary>Adds this (a new root) as the last child of the parent, local values unchanged, nothing run.</summary>
        internal void EngineAttachTo(Transform _Parent)
        {
            e_Parent = _Parent;
            _Parent.e_Children.Add(this);
        }

        internal void EngineDetach()
        {
            if (!ReferenceEquals(e_Parent, null))
                e_Parent.e_Children.Remove(this);
            e_Parent = null;
        }

        internal List<Transform> EngineChildren
        {
            get { return e_Children; }
        }

        /// <summary>Puts another transform (a RectTransform) in this one's place: same values, parent, sibling index and children.</summary>
        internal void EngineReplaceWith(Transform _Other)
        {
            GameObject go = gameObject;
            _Other.e_GameObject = go;
            _Other.EngineSetLocal(e_LocalPosition, e_LocalRotation, e_LocalScale);
            if (!ReferenceEquals(e_Parent, null))
            {
                _Other.e_Parent = e_Parent;
                e_Parent.e_Children[e_Parent.e_Children.IndexOf(this)] = _Other;
            }
            foreach (Transform child in e_Children)
            {
                child.e_Parent = _Other;
                _Other.e_Children.Add(child);
            }
            e_Children.Clear();
            e_Parent = null;
            go.e_Components[0] = _Other;
            e_Destroyed = true;
        }

        #endregion
    }
}
