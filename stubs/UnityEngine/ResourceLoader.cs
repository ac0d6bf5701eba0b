// Stand-in for the Unity engine's asset loading (behind Resources.Load): not Unity API. It reads the
// project's data, one JSON file per asset or prefab, from <output>/Resources/<path>.json.
//
// The format of those files (every file under src/Resources keeps to it):
//
// A ScriptableObject asset: an object with "type" (the class name) and "fields":
//     { "type": "LevelConfig", "fields": { "Index": 0, "Money": 20 } }
//   Its name is its file name. The same path always gives the same instance.
//
// A prefab: the root object of a tree; each object is
//     { "name": "MainMenu", "active": true, "tag": "Untagged", "layer": "UI", "rect": true,
//       "position": [0, 0, 0], "rotation": [0, 0, 0], "scale": [1, 1, 1],
//       "components": [ { "type": "UIMainMenu", "enabled": true, "fields": { ... } } ],
//       "children": [ ...objects... ] }
//   Everything but "name" is optional. "rect" gives the object a RectTransform; "position",
//   "rotation" (Euler angles) and "scale" are local. A type name is a class's name (or its full name
//   where two share one, e.g. "UnityEngine.Animation").
//
// Field values (members are found by field name, public or private, then by property name):
//   numbers, strings, booleans; an enum by member name ("A, B" for flags) or number;
//   an engine object owned by the asset (an AnimationClip of an Animation) as an object of its
//   fields, written in place: { "name": "Show", "m_Length": 1.5 } (a clip's m_IsActive keys:
//   "m_Keys": [{ "time": 0.2, "path": "Beam", "active": true }], the path from the animated object);
//   where it is of a subclass (a timeline's tracks and clip assets, an Animator state's
//   StateMachineBehaviours), as an asset file is:
//   { "type": "SpineAnimationTrack", "fields": { "name": "Girl", ... } };
//   Vector2/3/4, Quaternion, Color, Rect as arrays of numbers ([x, y, z], [r, g, b, a], ...);
//   arrays and lists as JSON arrays; a serializable class or struct as an object of its fields;
//   a reference to an object or component of the same prefab as its path from the prefab's root,
//   starting with "./" ("." is the root itself): the component of the field's type on that object;
//   a reference to another asset as its Resources path ("UI/Unit/PlayerInfo"): for a component
//   type, that component on the prefab's root;
//   a UnityEvent (Button.onClick, Toggle.onValueChanged, ...) as an array of persistent calls:
//     [ { "target": "./", "component": "UIMainMenu", "method": "ButtonEvent_Play", "arg": 1 } ]
//     ("arg" is optional; "component" defaults to the target object itself).
//
// Art with no file (Sprite, Texture, Texture2D, AudioClip, Font, Material, Shader, SpriteAtlas)
// gives a blank placeholder named after the path's last part; any other missing path gives null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class ResourceLoader
    {
        private static readonly Dictionary<string, Object> Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> TypeCache = new Dictionary<string, Type>();

        private static readonly Type[] ArtTypes =
        {
            typeof(Sprite), typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(Font),
            typeof(Material), typeof(Shader), typeof(U2D.SpriteAtlas),
        };

        internal static string Root
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>The asset at path as the type asked for (a component of a prefab's root), or null.</summary>
        internal static Object Load(string path, Type type)
        {
            Object asset = LoadAsset(path, type);
            if (asset == null)
            {
                return null;
            }
            return AsType(asset, type);
        }

        private static Object AsType(Object asset, Type type)
        {
            if (type == null || type.IsInstanceOfType(asset))
            {
                return asset;
            }
            GameObject go = asset as GameObject;
            if (go != null)
            {
                if (type == typeof(Transform))
                {
                    return go.transform;
                }
                if (typeof(Component).IsAssignableFrom(type))
                {
                    return go.GetComponent(type);
                }
            }
            return null;
        }

        private static Object LoadAsset(string path, Type type)
        {
            Object cached;
            if (Cache.TryGetValue(path, out cached))
            {
                return cached;
            }
            string file = Path.Combine(Root, path + ".json");
            Object asset = null;
            if (File.Exists(file))
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                {
                    JsonElement root = doc.RootElement;
                    if (root.TryGetProperty("type", out JsonElement typeName))
                    {
                        asset = LoadScriptableObject(path, typeName.GetString(), root);
                    }
                    else
                    {
                        asset = LoadPrefab(path, root);
                    }
                }
            }
            else if (type != null && ArtTypes.Any(t => t.IsAssignableFrom(type)))
            {
                asset = CreatePlaceholder(type, LastPart(path));
                Cache[path] = asset;
            }
            return asset;
        }

        private static string LastPart(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }

        private static Object CreatePlaceholder(Type type, string name)
        {
            Object placeholder;
            if (type == typeof(Texture) || type == typeof(Texture2D))
            {
                placeholder = new Texture2D(1, 1);
            }
            else
            {
                placeholder = (Object)Activator.CreateInstance(type, true);
            }
            placeholder.name = name;
            return placeholder;
        }

        private static Object LoadScriptableObject(string path, string typeName, JsonElement root)
        {
            ScriptableObject asset = ScriptableObject.CreateForLoader(FindType(typeName));
            asset.name = LastPart(path);
            // Cached before its fields are read, so assets that refer to each other resolve.
            Cache[path] = asset;
            if (root.TryGetProperty("fields", out JsonElement fields))
            {
                SetFields(asset, fields, null);
            }
            asset.SendCreatedMessages();
            return asset;
        }

        private static Object LoadPrefab(string path, JsonElement root)
        {
            return BuildPrefab(root, prefab => Cache[path] = prefab);
        }

        /// <summary>A prefab asset from JSON text in the format above, not cached (the tests' PrefabDriver).</summary>
        internal static GameObject PrefabFromJson(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                return BuildPrefab(doc.RootElement, prefab => { });
            }
        }

        private static GameObject BuildPrefab(JsonElement root, Action<GameObject> built)
        {
            var pending = new List<KeyValuePair<Component, JsonElement>>();
            GameObject prefab = BuildObject(root, null, pending);
            built(prefab);
            foreach (var entry in pending)
            {
                SetFields(entry.Key, entry.Value, prefab);
            }
            return prefab;
        }

        private static GameObject BuildObject(JsonElement data, Transform parent, List<KeyValuePair<Component, JsonElement>> pending)
        {
            string name = data.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject";
            bool rect = data.TryGetProperty("rect", out JsonElement r) && r.GetBoolean();
            GameObject go = GameObject.CreateAsset(name, rect);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (data.TryGetProperty("tag", out JsonElement tag))
            {
                go.tag = tag.GetString();
            }
            if (data.TryGetProperty("layer", out JsonElement layer))
            {
                go.layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
            }
            if (data.TryGetProperty("position", out JsonElement position))
            {
                go.transform.localPosition = (Vector3)ConvertValue(position, typeof(Vector3), null);
            }
            if (data.TryGetProperty("rotation", out JsonElement rotation))
            {
                go.transform.localEulerAngles = (Vector3)ConvertValue(rotation, typeof(Vector3), null);
            }
            if (data.TryGetProperty("scale", out JsonElement scale))
            {
                go.transform.localScale = (Vector3)ConvertValue(scale, typeof(Vector3), null);
            }
            if (data.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component component = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                    if (c.TryGetProperty("enabled", out JsonElement enabled) && component is Behaviour)
                    {
                        ((Behaviour)component).enabled = enabled.GetBoolean();
                    }
                    if (c.TryGetProperty("fields", out JsonElement fields))
                    {
                        pending.Add(new KeyValuePair<Component, JsonElement>(component, fields));
                    }
                }
            }
            if (data.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    BuildObject(child, go.transform, pending);
                }
            }
            if (data.TryGetProperty("active", out JsonElement active))
            {
                go.SetActive(active.GetBoolean());
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            Type type;
            if (TypeCache.TryGetValue(name, out type))
            {
                return type;
            }
            var candidates = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                string an = assembly.GetName().Name;
                if (an != "Game" && an != "Stubs")
                {
                    continue;
                }
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.FullName == name || (t.Name == name && !t.IsNested))
                    {
                        candidates.Add(t);
                    }
                }
            }
            // A name in the global namespace wins, then the engine's own.
            type = candidates.OrderBy(t => t.Namespace == null ? 0 : t.Namespace.StartsWith("UnityEngine") ? 1 : 2).FirstOrDefault();
            if (type == null)
            {
                throw new InvalidOperationException("Resources: unknown type " + name);
            }
            TypeCache[name] = type;
            return type;
        }

        private static void SetFields(object target, JsonElement fields, GameObject prefab)
        {
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                SetMember(target, property.Name, property.Value, prefab);
            }
        }

        private static void SetMember(object target, string name, JsonElement value, GameObject prefab)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, flags);
                if (field != null)
                {
                    if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType))
                    {
                        object evt = field.GetValue(target) ?? Activator.CreateInstance(field.FieldType, true);
                        AddCalls((UnityEventBase)evt, value, prefab);
                        field.SetValue(target, evt);
                    }
                    else
                    {
                        field.SetValue(target, ConvertValue(value, field.FieldType, prefab));
                    }
                    return;
                }
                PropertyInfo prop = t.GetProperty(name, flags);
                if (prop != null)
                {
                    if (typeof(UnityEventBase).IsAssignableFrom(prop.PropertyType))
                    {
                        object evt = prop.GetValue(target);
                        if (evt == null)
                        {
                            evt = Activator.CreateInstance(prop.PropertyType, true);
                            prop.SetValue(target, evt);
                        }
                        AddCalls((UnityEventBase)evt, value, prefab);
                    }
                    else
                    {
                        prop.SetValue(target, ConvertValue(value, prop.PropertyType, prefab));
                    }
                    return;
                }
            }
            throw new InvalidOperationException("Resources: " + target.GetType().Name + " has no member " + name);
        }

        private static void AddCalls(UnityEventBase evt, JsonElement calls, GameObject prefab)
        {
            foreach (JsonElement call in calls.EnumerateArray())
            {
                GameObject go = FindInPrefab(prefab, call.GetProperty("target").GetString());
                Object target = go;
                if (call.TryGetProperty("component", out JsonElement component))
                {
                    target = go.GetComponent(FindType(component.GetString()));
                }
                string method = call.GetProperty("method").GetString();
                object argument = null;
                if (call.TryGetProperty("arg", out JsonElement arg))
                {
                    MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .First(m => m.Name == method && m.GetParameters().Length == 1);
                    argument = ConvertValue(arg, info.GetParameters()[0].ParameterType, prefab);
                }
                evt.AddPersistentCall(target, method, argument);
            }
        }

        private static GameObject FindInPrefab(GameObject prefab, string path)
        {
            if (path == "." || path == "./")
            {
                return prefab;
            }
            Transform found = prefab.transform.Find(path.Substring(2));
            if (found == null)
            {
                throw new InvalidOperationException("Resources: " + prefab.name + " has no object " + path);
            }
            return found.gameObject;
        }

        private static object ConvertValue(JsonElement value, Type type, GameObject prefab)
        {
            if (value.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return value.GetString();
            }
            if (type == typeof(bool))
            {
                return value.GetBoolean();
            }
            if (type.IsEnum)
            {
                return value.ValueKind == JsonValueKind.String ? Enum.Parse(type, value.GetString()) : Enum.ToObject(type, value.GetInt64());
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(value.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (Nullable.GetUnderlyingType(type) != null)
            {
                return ConvertValue(value, Nullable.GetUnderlyingType(type), prefab);
            }
            if (typeof(Object).IsAssignableFrom(type) && value.ValueKind == JsonValueKind.Object)
            {
                // An object of the asset's own, such as an Animation's clip, written in place; with
                // "type" and "fields", one of that type (a timeline's tracks and clips).
                bool typed = value.TryGetProperty("type", out JsonElement typeName) && value.TryGetProperty("fields", out _);
                Object inline = (Object)Activator.CreateInstance(typed ? FindType(typeName.GetString()) : type, true);
                SetFields(inline, typed ? value.GetProperty("fields") : value, prefab);
                return inline;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string reference = value.GetString();
                if (reference == "." || reference.StartsWith("./"))
                {
                    return AsType(FindInPrefab(prefab, reference), type);
                }
                return Load(reference, type);
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                var items = value.EnumerateArray().Select(v => ConvertValue(v, element, prefab)).ToList();
                Array array = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(items[i], i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement v in value.EnumerateArray())
                {
                    list.Add(ConvertValue(v, element, prefab));
                }
                return list;
            }
            if (value.ValueKind == JsonValueKind.Array)
            {
                // A Unity value type given by its numbers: the constructor that takes that many floats.
                float[] numbers = value.EnumerateArray().Select(v => v.GetSingle()).ToArray();
                ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(c => c.GetParameters().Length == numbers.Length && c.GetParameters().All(p => p.ParameterType == typeof(float)));
                return ctor.Invoke(numbers.Cast<object>().ToArray());
            }
            object instance = Activator.CreateInstance(type, true);
            SetFields(instance, value, prefab);
            return instance;
        }
    }
}
