// Stand-in for UnityEngine.Object (Unity engine): name, destroyed objects equal to null, Destroy, Instantiate, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string e_Name = "";
        internal bool e_Destroyed;

        public string name
        {
            get { return EngineGetName(); }
            set { EngineSetName(value); }
        }

        internal virtual string EngineGetName() { return e_Name; }
        internal virtual void EngineSetName(string _Name) { e_Name = _Name; }

        #region Null semantics

        private static bool IsNull(Object _Obj)
        {
            return ReferenceEquals(_Obj, null) || _Obj.e_Destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            if (other == null)
                return IsNull(this);
            Object obj = other as Object;
            return !ReferenceEquals(obj, null) && this == obj;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        #endregion

        #region Lifetime

        /// <summary>Deferred to the end of the current frame; at once outside a frame.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
                return;
            if (EngineLoop.s_InFrame)
                EngineLoop.s_PendingDestroy.Add(obj);
            else
                EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Any GameObject is marked here, also one that has a parent; Unity keeps only root
            // GameObjects, or components on them, and warns otherwise.
            GameObject go = target as GameObject;
            if (ReferenceEquals(go, null) && target is Component)
                go = ((Component)target).gameObject;
            if (!ReferenceEquals(go, null))
                go.e_DontDestroy = true;
        }

        #endregion

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, true, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Clone(original, parent, worldPositionStays, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, true, true, position, rotation);
        }

        private static Object Clone(Object _Original, Transform _Parent, bool _WorldStays, bool _SetPose, Vector3 _Position, Quaternion _Rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (_Original is ScriptableObject)
            {
                ScriptableObject copy = ScriptableObject.CreateInstance(_Original.GetType());
                ObjectCopier.CopyFields(_Original, copy, map);
                copy.name = _Original.name + "(Clone)";
                return copy;
            }

            // A null original fails here with a NullReferenceException; Unity throws an
            // ArgumentException saying the object to instantiate is null.
            GameObject source = _Original as GameObject ?? ((Component)_Original).gameObject;
            GameObject clone;
            EngineLoop.s_AwakeHold++;
            try
            {
                clone = ObjectCopier.CloneTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                        ObjectCopier.CopyFields(pair.Key, pair.Value, map);
                }
                clone.name = source.name + "(Clone)";
                Transform t = clone.transform, st = source.transform;
                if (_SetPose)
                {
                    // Position and rotation are world values; the scale stays the original's local scale.
                    t.SetParent(_Parent, false);
                    t.position = _Position;
                    t.rotation = _Rotation;
                }
                else
                {
                    if (_WorldStays)
                        t.EngineSetLocal(st.position, st.rotation, st.lossyScale);
                    t.SetParent(_Parent, _WorldStays);
                }
            }
            finally
            {
                EngineLoop.s_AwakeHold--;
            }
            EngineLoop.Refresh(clone);
            return _Original is GameObject ? clone : map[_Original];
        }

        #endregion

        #region Find

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T), false);
        }

        public static T FindObjectOfType<T>(bool includeInactive) where T : Object
        {
            return (T)FindObjectOfType(typeof(T), includeInactive);
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectOfType(type, false);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Object obj in EngineLoop.FindSceneObjects(typeof(T), false, false))
                found.Add((T)obj);
            return found.ToArray();
        }

        private static Object FindObjectOfType(Type _Type, bool _IncludeInactive)
        {
            List<Object> found = EngineLoop.FindSceneObjects(_Type, _IncludeInactive, true);
            return found.Count > 0 ? found[0] : null;
        }

        #endregion
    }

    /// <summary>Instantiate's copy, as Unity serializes: the hierarchy, then the serialized fields with references into the
    /// source hierarchy pointed at the clone's own parts.</summary>
    internal static class ObjectCopier
    {
        private const int c_MaxDepth = 10;

        internal static GameObject CloneTree(GameObject _Source, Dictionary<Object, Object> _Map)
        {
            Transform st = _Source.transform;
            var go = new GameObject(_Source.name, st.GetType());
            go.e_ActiveSelf = _Source.e_ActiveSelf;
            go.tag = _Source.tag;
            Transform t = go.transform;
            t.EngineSetLocal(st.localPosition, st.localRotation, st.localScale);
            _Map[_Source] = go;
            _Map[st] = t;
            foreach (Component c in _Source.e_Components)
            {
                if (c is Transform)
                    continue;
                Component copy = go.EngineAttach(c.GetType());
                if (c is Behaviour)
                    ((Behaviour)copy).e_Enabled = ((Behaviour)c).e_Enabled;
                _Map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++)
                CloneTree(st.GetChild(i).gameObject, _Map).transform.EngineAttachTo(t);
            return go;
        }

        internal static void CopyFields(object _Source, object _Target, Dictionary<Object, Object> _Map, int _Depth = 0)
        {
            if (_Source is ISerializationCallbackReceiver)
                ((ISerializationCallbackReceiver)_Source).OnBeforeSerialize();
            for (Type t = _Source.GetType(); t != null && t.Assembly == typeof(Object).Assembly && !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                        f.SetValue(_Target, CopyValue(f.GetValue(_Source), _Map, _Depth));
                }
            }
            if (_Target is ISerializationCallbackReceiver)
                ((ISerializationCallbackReceiver)_Target).OnAfterDeserialize();
        }

        private static bool IsCore(Type _Type)
        {
            return _Type == typeof(Object) || _Type == typeof(Component) || _Type == typeof(Behaviour) || _Type == typeof(MonoBehaviour)
                || _Type == typeof(Transform) || _Type == typeof(GameObject) || _Type == typeof(ScriptableObject);
        }

        /// <summary>The engine's own stand-ins keep all their state; game fields follow Unity's serialization rule.</summary>
        internal static bool IsEngineType(Type _Type)
        {
            string ns = _Type.Namespace;
            return ns != null && (ns.StartsWith("UnityEngine") || ns.StartsWith("TMPro"));
        }

        private static bool IsSerialized(FieldInfo _Field)
        {
            if (_Field.IsStatic || _Field.IsInitOnly || _Field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(_Field.FieldType))
                return false;
            if (IsEngineType(_Field.DeclaringType))
                return true;
            if (!_Field.IsPublic && !_Field.IsDefined(typeof(SerializeField), false))
                return false;
            return IsSerializableType(_Field.FieldType);
        }

        private static bool IsSerializableType(Type _Type)
        {
            // Any value type counts as serializable here; Unity serializes a custom struct only
            // when it is marked Serializable.
            if (_Type.IsValueType || _Type == typeof(string) || typeof(Object).IsAssignableFrom(_Type))
                return true;
            if (_Type.IsArray)
                return IsSerializableType(_Type.GetElementType());
            if (_Type.IsGenericType && _Type.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(_Type.GetGenericArguments()[0]);
            // Only Serializable classes from the assembly that holds Object count here; Unity also
            // serializes them from game assemblies.
            return _Type.Assembly == typeof(Object).Assembly && _Type.IsDefined(typeof(SerializableAttribute), false) && !_Type.IsAbstract;
        }

        private static object CopyValue(object _Value, Dictionary<Object, Object> _Map, int _Depth)
        {
            // A null field value stays null in the copy; for a Serializable plain class, Unity's
            // serializer gives a new default instance instead.
            if (_Value == null)
                return null;
            Object obj = _Value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return _Map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            Type t = _Value.GetType();
            if (t.IsValueType || _Value is string)
                return _Value;
            Array array = _Value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), _Map, _Depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)_Value)
                    copy.Add(CopyValue(item, _Map, _Depth));
                return copy;
            }
            if (t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
            {
                if (_Depth >= c_MaxDepth)
                    return null;
                object copy = NewPlain(t);
                CopyFields(_Value, copy, _Map, _Depth + 1);
                return copy;
            }
            return _Value;
        }

        /// <summary>A new instance of a plain class, field initializers run when it has a parameterless constructor.</summary>
        internal static object NewPlain(Type _Type)
        {
            if (_Type.IsValueType || _Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(_Type, true);
            return RuntimeHelpers.GetUninitializedObject(_Type);
        }
    }
}
