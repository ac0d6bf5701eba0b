// Stand-in for UnityEngine.Events.UnityEventBase (Unity engine): the base of every UnityEvent. It keeps
// the persistent calls a prefab wires in the inspector and runs them, by reflection, before the listeners.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        /// <summary>One inspector-wired call: a method of the target by name, with an optional fixed argument.</summary>
        [Serializable]
        internal sealed class PersistentCall
        {
            public Object target;
            public string methodName;
            public object argument;
        }

        /// <summary>
        /// Unity keeps these in a group that also holds, per call, a listener mode, typed arguments
        /// and a call state. This stub keeps only a target, a name and one loose argument, so no
        /// call can be turned off.
        /// </summary>
        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>Used by the resource loader for each call a prefab's event holds.</summary>
        internal void AddPersistentCall(Object target, string methodName, object argument)
        {
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        /// <summary>
        /// Runs the persistent calls in order. A call whose target is destroyed is skipped. A method with one
        /// parameter gets the fixed argument, or else the event's own argument when it fits, or else the
        /// parameter type's default.
        /// </summary>
        internal void InvokePersistentCalls(Type eventArgType, object eventArg)
        {
            if (m_PersistentCalls.Count == 0)
            {
                return;
            }
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.target == null || string.IsNullOrEmpty(call.methodName))
                {
                    continue;
                }
                MethodInfo method = FindMethod(call.target.GetType(), call.methodName, call.argument, eventArgType);
                if (method == null)
                {
                    Debug.LogWarning("UnityEvent: " + call.target.GetType().Name + " has no method " + call.methodName);
                    continue;
                }
                object[] args;
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 0)
                {
                    args = new object[0];
                }
                else if (call.argument != null)
                {
                    args = new[] { ConvertArgument(call.argument, parameters[0].ParameterType) };
                }
                else if (eventArgType != null && parameters[0].ParameterType.IsAssignableFrom(eventArgType))
                {
                    args = new[] { eventArg };
                }
                else
                {
                    args = new[] { DefaultOf(parameters[0].ParameterType) };
                }
                try
                {
                    method.Invoke(call.target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
            }
        }

        /// <summary>
        /// Unity binds each call to the method matching its stored mode and argument type. This
        /// stub matches by name alone and prefers, in order: a method the fixed argument converts
        /// to, one taking the event argument, one without parameters, then any one-parameter
        /// method.
        /// </summary>
        private static MethodInfo FindMethod(Type type, string name, object argument, Type eventArgType)
        {
            MethodInfo noArgs = null;
            MethodInfo takesEventArg = null;
            MethodInfo takesArgument = null;
            MethodInfo anyOneArg = null;
            const BindingFlags flags =
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] p = m.GetParameters();
                    if (p.Length == 0)
                    {
                        noArgs = noArgs ?? m;
                    }
                    else if (p.Length == 1)
                    {
                        Type pt = p[0].ParameterType;
                        anyOneArg = anyOneArg ?? m;
                        if (argument != null && CanConvert(argument, pt))
                        {
                            takesArgument = takesArgument ?? m;
                        }
                        if (eventArgType != null && pt.IsAssignableFrom(eventArgType))
                        {
                            takesEventArg = takesEventArg ?? m;
                        }
                    }
                }
            }
            if (argument != null)
            {
                return takesArgument ?? noArgs;
            }
            return takesEventArg ?? noArgs ?? anyOneArg;
        }

        private static bool CanConvert(object argument, Type type)
        {
            if (type.IsInstanceOfType(argument))
            {
                return true;
            }
            if (type.IsEnum)
            {
                return argument is string || argument is IConvertible;
            }
            return argument is IConvertible && typeof(IConvertible).IsAssignableFrom(type);
        }

        private static object ConvertArgument(object argument, Type type)
        {
            if (type.IsInstanceOfType(argument))
            {
                return argument;
            }
            if (type.IsEnum)
            {
                string s = argument as string;
                if (s != null)
                {
                    return Enum.Parse(type, s);
                }
                return Enum.ToObject(type, Convert.ToInt64(argument, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
        }

        private static object DefaultOf(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }
}
