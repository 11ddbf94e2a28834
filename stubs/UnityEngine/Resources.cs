// Stand-in for UnityEngine.Resources, ScriptableObject and JsonUtility: assets are JSON files under Resources/, a TextAsset any file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            return CreateInstance(type, null);
        }

        /// <summary>Creates the asset, applies its JSON if any, then sends Awake and OnEnable as Unity does.</summary>
        internal static ScriptableObject CreateInstance(Type type, string json)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            if (json != null) JsonUtility.FromJsonOverwrite(json, so);
            Messages.SendAsset(so, "Awake");
            Messages.SendAsset(so, "OnEnable");
            return so;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        internal static string PathOf(string path)
        {
            // Assets are read from a Resources folder next to the running program in this stub,
            // unlike Unity, which loads them from the build's packed Resources data.
            return Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
        }

        /// <summary>A ScriptableObject from Resources/path.json (null when there is none); a prefab is a blank placeholder,
        /// with the components its JSON file lists, if any.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (s_Loaded.TryGetValue(key, out Object loaded) && loaded) return loaded;
            Object result = null;
            string file = PathOf(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                if (File.Exists(file))
                {
                    ScriptableObject so = ScriptableObject.CreateInstance(type, File.ReadAllText(file));
                    so.name = Path.GetFileName(path);
                    result = so;
                }
            }
            else if (type == typeof(TextAsset))
            {
                string dir = Path.GetDirectoryName(file);
                string any = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (any != null) result = new TextAsset(File.ReadAllBytes(any)) { name = Path.GetFileName(path) };
            }
            else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                // A prefab path with no JSON file still gives a blank placeholder here, unlike
                // Unity, where Resources.Load returns null for a path that holds no asset.
                GameObject prefab = Cloner.Placeholder(Path.GetFileName(path), type, File.Exists(file) ? File.ReadAllText(file) : null);
                result = type == typeof(GameObject) ? prefab : (Object)prefab.GetComponent(type);
            }
            return s_Loaded[key] = result;
        }

        /// <summary>Frees a loaded asset: a later Load reads it again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (string key in s_Loaded.Where(x => x.Value == assetToUnload).Select(x => x.Key).ToList()) s_Loaded.Remove(key);
        }

        internal static void Clear()
        {
            s_Loaded.Clear();
        }
    }

    public static class JsonUtility
    {
        /// <summary>Reads and writes the fields Unity serializes (public or [SerializeField]), as Unity does.</summary>
        private class UnityFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Cloner.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                // Fields holding a Unity object are never written in this stub, unlike Unity's
                // JsonUtility, which writes them as an instance ID.
                if (typeof(Object).IsAssignableFrom(property.PropertyType)) property.ShouldSerialize = x => false;
                return property;
            }
        }

        /// <summary>A ScriptableObject held by an asset (a sub-asset) is read from its JSON object, whose "type" may name
        /// a subclass; any other asset an asset references (a prefab) is given by its Resources path. Neither is written.</summary>
        private class SubAssets : JsonConverter
        {
            public override bool CanWrite
            {
                get { return false; }
            }

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null) return null;
                // A string is taken as a Resources path and a JSON object as a sub-asset, unlike
                // Unity's JsonUtility, which reads object references back by instance ID.
                if (reader.TokenType == JsonToken.String) return Resources.Load((string)reader.Value, objectType);
                JObject json = JObject.Load(reader);
                string type = (string)json["type"];
                json.Remove("type");
                return ScriptableObject.CreateInstance(type == null ? objectType : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type)).FirstOrDefault(t => t != null) ?? throw new TypeLoadException(type), json.ToString());
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFields(),
            Converters = { new SubAssets() },
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
        }

        /// <summary>
        /// A MonoBehaviour or ScriptableObject type is simply created here, unlike Unity, which
        /// throws for such types and requires FromJsonOverwrite.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, s_Settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings);
        }
    }
}
