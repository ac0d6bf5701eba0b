// Part of the engine stand-in (not Unity API): calls Unity messages and methods named by string
// (Awake, Update, Invoke, SendMessage ...) by reflection, private ones too, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class MessageDispatch
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived method of that name with the given number of parameters (-1: any), or null.
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            (Type, string, int) key = (type, name, parameterCount);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(Flags))
                {
                    if (method.Name != name || method.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    if (parameterCount < 0 || method.GetParameters().Length == parameterCount)
                    {
                        found = method;
                        break;
                    }
                }
            }
            s_Cache[key] = found;
            return found;
        }

        // Sends a parameterless message if the object's type has it; an IEnumerator result runs as a coroutine.
        internal static void Send(Object target, string message)
        {
            MethodInfo method = FindMethod(target.GetType(), message, 0);
            if (method != null)
            {
                Invoke(target, method, null);
            }
        }

        // Calls the named method with the value (one parameter) or without arguments; false if there is none.
        internal static bool CallByName(Object target, string name, object value, bool hasValue)
        {
            Type type = target.GetType();
            if (hasValue)
            {
                MethodInfo withArgument = FindMethod(type, name, 1);
                if (withArgument != null)
                {
                    Type parameter = withArgument.GetParameters()[0].ParameterType;
                    if (value == null ? !parameter.IsValueType : parameter.IsInstanceOfType(value))
                    {
                        Invoke(target, withArgument, new object[] { value });
                        return true;
                    }
                }
            }
            MethodInfo plain = FindMethod(type, name, 0);
            if (plain != null)
            {
                Invoke(target, plain, null);
                return true;
            }
            if (!hasValue)
            {
                MethodInfo optional = FindMethod(type, name, 1);
                if (optional != null && optional.GetParameters()[0].HasDefaultValue)
                {
                    Invoke(target, optional, new object[] { optional.GetParameters()[0].DefaultValue });
                    return true;
                }
            }
            return false;
        }

        internal static void Invoke(Object target, MethodInfo method, object[] arguments)
        {
            object result;
            try
            {
                result = method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException ?? e);
                return;
            }
            catch (Exception e)
            {
                LogException(e);
                return;
            }
            if (result is IEnumerator routine && target is MonoBehaviour behaviour)
            {
                behaviour.StartCoroutine(routine);
            }
        }

        // An exception inside game code is logged and the frame goes on, as the engine does.
        internal static void LogException(Exception e)
        {
            Engine.Exceptions.Add(e);
            Console.Error.WriteLine(e.ToString());
        }
    }
}
