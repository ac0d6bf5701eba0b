// Part of the engine stand-in (not Unity API): Object.Instantiate. Copies a GameObject tree (or any other
// Object) and the fields of its components by reflection, as Unity's serializer would: references to
// objects and components inside the copied tree point at the copies, other UnityEngine.Object references
// stay, serializable plain classes, structs, arrays and lists are copied deeply. For the game's own types
// only serialized fields are copied (public or [SerializeField], not readonly or [NonSerialized]); the
// stand-ins' own types have all their fields copied (their state is what the engine would serialize).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly HashSet<Type> s_EngineBases = new HashSet<Type>
        {
            typeof(Object), typeof(GameObject), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(Transform), typeof(RectTransform), typeof(ScriptableObject)
        };

        private static readonly Dictionary<Type, bool> s_StructHasReferences = new Dictionary<Type, bool>();

        internal static Object Clone(Object original, Transform parent, bool withParent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject go)
            {
                return CloneTree(go, parent, withParent, map);
            }
            if (original is Component component)
            {
                CloneTree(component.m_GameObject, parent, withParent, map);
                return (Object)map[component];
            }
            return CloneOther(original, map);
        }

        private static GameObject CloneTree(GameObject source, Transform parent, bool withParent, Dictionary<object, object> map)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = BuildNode(source, map, pairs);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            }
            copy.SetName(source.name + "(Clone)");
            Transform t = copy.m_Transform;
            if (withParent && (object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            else
            {
                if (!withParent)
                {
                    t.m_LocalPosition = source.m_Transform.position;
                    t.m_LocalRotation = source.m_Transform.rotation;
                }
                Engine.AddRoot(copy, Engine.SceneForNewObjects);
            }
            GameObject.RefreshTree(copy);
            return copy;
        }

        private static GameObject BuildNode(GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(source.name, false, false);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            if (source.m_Transform is RectTransform)
            {
                copy.ReplaceTransform(new RectTransform());
            }
            copy.m_Transform.CopyLocalFrom(source.m_Transform);
            map[source.m_Transform] = copy.m_Transform;
            foreach (Component component in source.m_Components)
            {
                if (component is Transform || component.m_Destroyed)
                {
                    continue;
                }
                Component added = (Component)CreateInstance(component.GetType());
                copy.AttachComponent(added);
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)added).m_Enabled = behaviour.m_Enabled;
                }
                map[component] = added;
                pairs.Add(new KeyValuePair<Component, Component>(component, added));
                if (added is MonoBehaviour script)
                {
                    Engine.RegisterBehaviour(script);
                }
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                GameObject childCopy = BuildNode(child.m_GameObject, map, pairs);
                childCopy.m_Transform.m_Parent = copy.m_Transform;
                copy.m_Transform.m_Children.Add(childCopy.m_Transform);
            }
            return copy;
        }

        private static Object CloneOther(Object original, Dictionary<object, object> map)
        {
            Type type = original.GetType();
            Object copy = (Object)CreateInstance(type);
            map[original] = copy;
            CopyFields(original, copy, type, map);
            copy.SetName(original.name + "(Clone)");
            copy.hideFlags = original.hideFlags;
            if (copy is ScriptableObject asset)
            {
                asset.SendCreatedMessages();
            }
            return copy;
        }

        private static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<object, object> map)
        {
            for (Type t = type; t != null && t != typeof(object) && !s_EngineBases.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(FieldFlags))
                {
                    if (!ShouldCopy(field))
                    {
                        continue;
                    }
                    field.SetValue(target, CopyValue(field.GetValue(source), map));
                }
            }
        }

        private static bool ShouldCopy(FieldInfo field)
        {
            if (field.IsLiteral || IsDelegateLike(field.FieldType))
            {
                return false;
            }
            if (IsStubType(field.DeclaringType))
            {
                return true;
            }
            if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(field.FieldType, true);
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            // A null field of a [Serializable] plain class stays null in the copy here, whereas
            // Unity's serializer has no null for such classes and gives the clone a new default
            // instance in that field.
            if (value == null)
            {
                return null;
            }
            if (value is Object engineObject)
            {
                object mapped;
                return map.TryGetValue(engineObject, out mapped) ? mapped : engineObject;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal || value is Delegate)
            {
                return value;
            }
            if (type.IsValueType)
            {
                if (!StructHasReferences(type))
                {
                    return value;
                }
                object boxed = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, boxed, type, map);
                return boxed;
            }
            object done;
            // A plain object already copied during this Instantiate is reused, so two fields that
            // shared one instance still share one copy, and a cycle ends here instead of
            // recursing. Unity's serializer stores such classes inline, so after a real
            // Instantiate each field gets its own instance.
            if (map.TryGetValue(value, out done))
            {
                return done;
            }
            if (type.IsArray)
            {
                Array array = (Array)value;
                if (array.Rank != 1)
                {
                    return array.Clone();
                }
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = arrayCopy;
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                map[value] = listCopy;
                foreach (object item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map));
                }
                return listCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dictionaryCopy = (IDictionary)Activator.CreateInstance(type);
                map[value] = dictionaryCopy;
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dictionaryCopy[CopyValue(entry.Key, map)] = CopyValue(entry.Value, map);
                }
                return dictionaryCopy;
            }
            if (!IsStubType(type) && (IsSystemType(type) || !type.IsDefined(typeof(SerializableAttribute), false)))
            {
                return value;
            }
            // The copy takes the value's runtime type, so an instance of a derived class held in a
            // field declared as its base stays derived and keeps its serialized fields. Unity's
            // serializer, without SerializeReference, rebuilds it as the declared type.
            object instance = CreateInstance(type);
            map[value] = instance;
            CopyFields(value, instance, type, map);
            return instance;
        }

        // What Unity serializes in a script's field: primitives, enums, strings, engine objects, the
        // engine's value types, [Serializable] classes and structs, and one-level arrays and lists of them.
        private static bool IsSerializableType(Type type, bool allowCollection)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return allowCollection && type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType(), false);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializableType(type.GetGenericArguments()[0], false);
            }
            if (IsStubType(type))
            {
                return true;
            }
            if (type.IsInterface || type.IsAbstract || IsSystemType(type))
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static bool IsDelegateLike(Type type)
        {
            if (typeof(Delegate).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                return typeof(Delegate).IsAssignableFrom(type.GetElementType());
            }
            if (type.IsGenericType && typeof(IEnumerable).IsAssignableFrom(type))
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (typeof(Delegate).IsAssignableFrom(argument))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool StructHasReferences(Type type)
        {
            bool result;
            if (s_StructHasReferences.TryGetValue(type, out result))
            {
                return result;
            }
            s_StructHasReferences[type] = false;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type f = field.FieldType;
                if (f.IsPrimitive || f.IsEnum || f.IsPointer)
                {
                    continue;
                }
                if (!f.IsValueType || StructHasReferences(f))
                {
                    result = true;
                    break;
                }
            }
            s_StructHasReferences[type] = result;
            return result;
        }

        private static bool IsStubType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        private static bool IsSystemType(Type type)
        {
            string ns = type.Namespace;
            return ns != null && (ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal) || ns.StartsWith("Microsoft.", StringComparison.Ordinal));
        }
    }
}
