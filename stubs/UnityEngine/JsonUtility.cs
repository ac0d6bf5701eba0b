// Stand-in for UnityEngine.JsonUtility (Unity engine): JSON of an object's serialized fields (public ones
// and [SerializeField] private ones, not [NonSerialized]): numbers, booleans, strings, enums (as numbers),
// nested [Serializable] classes and structs, arrays and lists. ISerializationCallbackReceiver is called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                {
                    WriteObject(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                // Unity requires T to be a plain serializable class or struct and throws when the
                // JSON is not an object. Here ReadValue also returns strings, numbers, enums,
                // arrays and lists read straight from the root value.
                return (T)ReadValue(document.RootElement, typeof(T));
            }
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (Type t in chain)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly || field.IsLiteral)
                    {
                        continue;
                    }
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    if (IsSupported(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
        }

        private static bool IsSupported(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string))
            {
                return true;
            }
            // Fields of a UnityEngine.Object type are left out of the JSON here, while Unity's
            // ToJson writes them as an instance-ID reference.
            if (typeof(Object).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract)
            {
                return false;
            }
            Type element = ElementType(type);
            if (element != null)
            {
                return ElementType(element) == null && IsSupported(element);
            }
            if (type.IsGenericType || type.Namespace == "System" || (type.Namespace != null && type.Namespace.StartsWith("System.", StringComparison.Ordinal)))
            {
                return false;
            }
            return type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == typeof(Object).Assembly;
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        private static void WriteObject(Utf8JsonWriter writer, object obj)
        {
            if (obj is ISerializationCallbackReceiver receiver)
            {
                receiver.OnBeforeSerialize();
            }
            writer.WriteStartObject();
            foreach (FieldInfo field in SerializedFields(obj.GetType()))
            {
                writer.WritePropertyName(field.Name);
                WriteValue(writer, field.GetValue(obj), field.FieldType);
            }
            writer.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter writer, object value, Type type)
        {
            if (type == typeof(string))
            {
                writer.WriteStringValue((string)value ?? string.Empty);
            }
            else if (type == typeof(bool))
            {
                writer.WriteBooleanValue((bool)value);
            }
            else if (type.IsEnum)
            {
                writer.WriteNumberValue(Convert.ToInt64(value));
            }
            else if (type == typeof(float))
            {
                writer.WriteNumberValue((float)value);
            }
            else if (type == typeof(double))
            {
                writer.WriteNumberValue((double)value);
            }
            else if (type == typeof(char))
            {
                writer.WriteNumberValue((char)value);
            }
            else if (type.IsPrimitive)
            {
                if (type == typeof(ulong))
                {
                    writer.WriteNumberValue((ulong)value);
                }
                else
                {
                    writer.WriteNumberValue(Convert.ToInt64(value));
                }
            }
            else if (ElementType(type) != null)
            {
                writer.WriteStartArray();
                if (value != null)
                {
                    Type element = ElementType(type);
                    foreach (object item in (IEnumerable)value)
                    {
                        WriteValue(writer, item, element);
                    }
                }
                writer.WriteEndArray();
            }
            else
            {
                // A null nested object is written as a fresh default instance. Unity stops this
                // nesting at a fixed depth, but no depth limit is kept here.
                WriteObject(writer, value ?? CreateInstance(type));
            }
        }

        private static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        private static object ReadValue(JsonElement element, Type type)
        {
            if (type == typeof(string))
            {
                return element.ValueKind == JsonValueKind.String ? element.GetString() : element.ToString();
            }
            if (type == typeof(bool))
            {
                return element.ValueKind == JsonValueKind.True || (element.ValueKind == JsonValueKind.Number && element.GetDouble() != 0.0);
            }
            if (type.IsEnum)
            {
                if (element.ValueKind == JsonValueKind.String)
                {
                    return Enum.Parse(type, element.GetString());
                }
                return Enum.ToObject(type, element.GetInt64());
            }
            if (type.IsPrimitive)
            {
                double number = element.ValueKind == JsonValueKind.Number ? element.GetDouble() : 0.0;
                return Convert.ChangeType(number, type);
            }
            Type elementType = ElementType(type);
            if (elementType != null)
            {
                List<object> items = new List<object>();
                if (element.ValueKind == JsonValueKind.Array)
                {
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        items.Add(ReadValue(item, elementType));
                    }
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(elementType, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in items)
                {
                    list.Add(item);
                }
                return list;
            }
            object obj = CreateInstance(type);
            if (element.ValueKind == JsonValueKind.Object)
            {
                foreach (FieldInfo field in SerializedFields(type))
                {
                    JsonElement value;
                    if (element.TryGetProperty(field.Name, out value))
                    {
                        field.SetValue(obj, ReadValue(value, field.FieldType));
                    }
                }
            }
            if (obj is ISerializationCallbackReceiver receiver)
            {
                receiver.OnAfterDeserialize();
            }
            return obj;
        }
    }
}
