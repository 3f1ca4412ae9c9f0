// Stand-in for the game engine's asset loading and JSON mapping (UnityEngine.Resources and
// JsonUtility): assets come from what the host registered or from Resources/<path>.json beside the
// program, once per path. Not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>For the host: what Load returns for that path.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;
        public static bool IsRegistered(string path) => assets.ContainsKey(path);

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        internal static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            string name = Path.GetFileName(path);
            if (File.Exists(file))
            {
                type = type ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == name && typeof(ScriptableObject).IsAssignableFrom(t));
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                assets[path] = asset;
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            }
            else if (type == typeof(Sprite) || type == typeof(AudioClip))
            {
                asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                assets[path] = asset;
            }
            return asset;
        }

        internal static void Reset()
        {
            foreach (var a in assets.Values) a.destroyed = true;
            assets.Clear();
        }
    }

    /// <summary>Maps public and [SerializeField] fields; enums by name; an asset field holds the asset's path.</summary>
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)Read(JsonDocument.Parse(json).RootElement, typeof(T));

        public static void FromJsonOverwrite(string json, object target) => Fill(JsonDocument.Parse(json).RootElement, target);

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint })) Write(w, obj);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) yield return f;
        }

        static void Fill(JsonElement e, object target)
        {
            foreach (var f in Fields(target.GetType()))
                if (e.TryGetProperty(f.Name, out var v)) f.SetValue(target, Read(v, f.FieldType));
        }

        static object Read(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return e.GetString();
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt32());
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsPrimitive) return Convert.ChangeType(e.GetDouble(), type);
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(e.GetString(), type);
            if (type.IsArray)
            {
                var items = e.EnumerateArray().Select(i => Read(i, type.GetElementType())).ToArray();
                var arr = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, arr, items.Length);
                return arr;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var i in e.EnumerateArray()) list.Add(Read(i, type.GetGenericArguments()[0]));
                return list;
            }
            object obj = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            Fill(e, obj);
            return obj;
        }

        static void Write(Utf8JsonWriter w, object v)
        {
            switch (v)
            {
                // Object references are written as null here, unlike Unity's JsonUtility, which
                // writes an instanceID for them.
                case null: case Object _: w.WriteNullValue(); break;
                case string s: w.WriteStringValue(s); break;
                case bool b: w.WriteBooleanValue(b); break;
                // Enums are written by name here, while Unity's JsonUtility writes their integer
                // values.
                case Enum en: w.WriteStringValue(en.ToString()); break;
                case IConvertible c when v.GetType().IsPrimitive: w.WriteNumberValue(c.ToDouble(null)); break;
                case IEnumerable list:
                    w.WriteStartArray();
                    foreach (var i in list) Write(w, i);
                    w.WriteEndArray();
                    break;
                default:
                    w.WriteStartObject();
                    foreach (var f in Fields(v.GetType())) { w.WritePropertyName(f.Name); Write(w, f.GetValue(v)); }
                    w.WriteEndObject();
                    break;
            }
        }
    }
}
