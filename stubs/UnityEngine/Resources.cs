// Stand-in for UnityEngine.Resources (Unity engine): assets are JSON files under RootPath ("A/B" reads A/B.json), one asset
// a file, read into a new object of the asked type, fields by name; the same path gives the same instance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Serialization;

namespace UnityEngine
{
    public class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(StringComparer.Ordinal);

        /// <summary>Not Unity: the folder holding the JSON assets.</summary>
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (s_Cache.TryGetValue(path, out asset))
                return asset && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            string file = Path.Combine(RootPath, path + ".json");
            if (!File.Exists(file))
                return null;
            var options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file), options))
            {
                asset = JsonAssetReader.NewObject(systemTypeInstance);
                if (ReferenceEquals(asset, null))
                    return null;
                asset.name = Path.GetFileNameWithoutExtension(file);
                s_Cache[path] = asset;
                JsonAssetReader.Fill(asset, json.RootElement);
            }
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] assets = LoadAll(path, typeof(T));
            var typed = new T[assets.Length];
            for (int i = 0; i < assets.Length; i++)
                typed[i] = (T)assets[i];
            return typed;
        }

        /// <summary>Every .json under the folder and its subfolders, ordered by relative path (ordinal).</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(RootPath, path);
            if (!Directory.Exists(folder))
                return new Object[0];
            var names = new List<string>();
            foreach (string file in Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories))
            {
                string relative = Path.GetRelativePath(folder, file).Replace('\\', '/');
                names.Add(relative.Substring(0, relative.Length - ".json".Length));
            }
            names.Sort(StringComparer.Ordinal);
            string prefix = path.TrimEnd('/');
            var assets = new List<Object>();
            foreach (string name in names)
            {
                Object asset = Load(prefix.Length == 0 ? name : prefix + "/" + name, systemTypeInstance);
                if (!ReferenceEquals(asset, null))
                    assets.Add(asset);
            }
            return assets.ToArray();
        }

        internal static void EngineClear()
        {
            s_Cache.Clear();
        }
    }

    /// <summary>Fills objects from JSON by field name, as Unity deserializes an asset.</summary>
    internal static class JsonAssetReader
    {
        private const BindingFlags c_Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>A new asset object: a ScriptableObject, or a placeholder (Sprite, Material); null for scene types.</summary>
        internal static Object NewObject(Type _Type)
        {
            // Abstract types, GameObject and component types give null here, so prefabs cannot be
            // loaded, unlike Unity, which loads a prefab as a GameObject or as a component on its
            // root.
            if (_Type.IsAbstract || _Type == typeof(GameObject) || typeof(Component).IsAssignableFrom(_Type))
                return null;
            if (typeof(ScriptableObject).IsAssignableFrom(_Type))
                return ScriptableObject.CreateInstance(_Type);
            if (_Type.GetConstructor(Type.EmptyTypes) != null)
                return (Object)Activator.CreateInstance(_Type);
            if (_Type.GetConstructor(new[] { typeof(string) }) != null)
                return (Object)Activator.CreateInstance(_Type, "");
            return (Object)ObjectCopier.NewPlain(_Type);
        }

        internal static void Fill(object _Target, JsonElement _Json)
        {
            if (_Json.ValueKind != JsonValueKind.Object)
                return;
            Type type = _Target.GetType();
            foreach (JsonProperty property in _Json.EnumerateObject())
            {
                object value;
                FieldInfo field = FindField(type, property.Name);
                if (field != null)
                {
                    // Any non-static field of the type or its bases up to Object is set, public or
                    // private, whether or not it has SerializeField or NonSerialized, and readonly
                    // fields too, unlike Unity, which reads only public or [SerializeField] fields
                    // that are not [NonSerialized] or readonly.
                    if (!field.IsStatic && TryRead(property.Value, field.FieldType, out value))
                        field.SetValue(_Target, value);
                    continue;
                }
                // Engine placeholders (a Material's colour) and every asset's name are properties here.
                if (_Target is Object && (property.Name == "name" || ObjectCopier.IsEngineType(type)))
                {
                    // Unity never sets properties from an asset's data; here a JSON "name" sets
                    // the name of any Object, and an engine placeholder type also takes its other
                    // public writable properties.
                    PropertyInfo setter = type.GetProperty(property.Name, BindingFlags.Instance | BindingFlags.Public);
                    if (setter != null && setter.CanWrite && TryRead(property.Value, setter.PropertyType, out value))
                        setter.SetValue(_Target, value);
                }
            }
            if (_Target is ISerializationCallbackReceiver)
                ((ISerializationCallbackReceiver)_Target).OnAfterDeserialize();
        }

        private static FieldInfo FindField(Type _Type, string _Name)
        {
            for (Type t = _Type; t != null && t != typeof(Object); t = t.BaseType)
            {
                FieldInfo field = t.GetField(_Name, c_Fields);
                if (field != null)
                    return field;
                foreach (FieldInfo f in t.GetFields(c_Fields))
                {
                    foreach (FormerlySerializedAsAttribute former in f.GetCustomAttributes(typeof(FormerlySerializedAsAttribute), false))
                    {
                        if (former.oldName == _Name)
                            return f;
                    }
                }
            }
            return null;
        }

        private static bool TryRead(JsonElement _Json, Type _Type, out object _Value)
        {
            _Value = null;
            if (_Json.ValueKind == JsonValueKind.Null)
                return !_Type.IsValueType;
            if (_Type == typeof(string))
                _Value = _Json.ValueKind == JsonValueKind.String ? _Json.GetString() : _Json.GetRawText();
            else if (_Type == typeof(bool))
                _Value = _Json.ValueKind == JsonValueKind.True || (_Json.ValueKind == JsonValueKind.Number && _Json.GetDouble() != 0.0);
            else if (_Type.IsEnum)
                _Value = _Json.ValueKind == JsonValueKind.String ? Enum.Parse(_Type, _Json.GetString(), true) : Enum.ToObject(_Type, _Json.GetInt64());
            else if (_Type.IsPrimitive)
            {
                double number = _Json.ValueKind == JsonValueKind.String ? double.Parse(_Json.GetString(), CultureInfo.InvariantCulture) : _Json.GetDouble();
                _Value = Convert.ChangeType(number, _Type, CultureInfo.InvariantCulture);
            }
            else if (_Type.IsArray || (_Type.IsGenericType && _Type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                if (_Json.ValueKind != JsonValueKind.Array)
                    return false;
                Type itemType = _Type.IsArray ? _Type.GetElementType() : _Type.GetGenericArguments()[0];
                var items = new List<object>();
                foreach (JsonElement item in _Json.EnumerateArray())
                {
                    object itemValue;
                    items.Add(TryRead(item, itemType, out itemValue) ? itemValue : null);
                }
                if (_Type.IsArray)
                {
                    Array array = Array.CreateInstance(itemType, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (items[i] != null)
                            array.SetValue(items[i], i);
                    }
                    _Value = array;
                }
                else
                {
                    var list = (IList)Activator.CreateInstance(_Type);
                    foreach (object item in items)
                        list.Add(item == null && itemType.IsValueType ? Activator.CreateInstance(itemType) : item);
                    _Value = list;
                }
            }
            else if (typeof(Object).IsAssignableFrom(_Type))
                _Value = ReadAsset(_Json, _Type);
            else if (_Type.IsValueType || _Type.IsDefined(typeof(SerializableAttribute), false))
            {
                // Vector2/Vector3/Color and [Serializable] classes: fields by name; a colour's alpha defaults to 1.
                object inner = _Type == typeof(Color) ? new Color(0f, 0f, 0f, 1f) : ObjectCopier.NewPlain(_Type);
                Fill(inner, _Json);
                _Value = inner;
            }
            else
                return false;
            return true;
        }

        /// <summary>A ScriptableObject given a string loads that Resources path, given an object is made inline; a placeholder
        /// (Sprite, Material) given a string is a new one of that name, given an object is filled from it.</summary>
        private static Object ReadAsset(JsonElement _Json, Type _Type)
        {
            if (_Json.ValueKind == JsonValueKind.String)
            {
                if (typeof(ScriptableObject).IsAssignableFrom(_Type))
                    return Resources.Load(_Json.GetString(), _Type);
                Object placeholder = NewObject(_Type);
                if (!ReferenceEquals(placeholder, null))
                    placeholder.name = _Json.GetString();
                return placeholder;
            }
            if (_Json.ValueKind != JsonValueKind.Object)
                return null;
            Object inline = NewObject(_Type);
            if (!ReferenceEquals(inline, null))
                Fill(inline, _Json);
            return inline;
        }
    }
}
