// Part of the Unity engine stand-in (no Unity counterpart): finds and calls script methods by name as
// Unity's messaging does (any access level, inherited ones, the most-derived declaration only, never
// the engine's own base classes), and finds component types by class name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messenger
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        private static MethodInfo[] Lookup(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found))
                return found;
            found = Array.Empty<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] declared = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToArray();
                if (declared.Length > 0)
                {
                    found = declared;
                    break;
                }
            }
            methods[(type, name)] = found;
            return found;
        }

        internal static bool Has(Type type, string name)
        {
            return Lookup(type, name).Length > 0;
        }

        internal static MethodInfo Parameterless(Type type, string name)
        {
            return Lookup(type, name).FirstOrDefault(m => m.GetParameters().Length == 0);
        }

        // A method taking the value, else a parameterless one (called even though a value was sent),
        // else, for no value, one taking a reference it gets null for.
        private static MethodInfo Pick(MethodInfo[] candidates, object value, out object[] args)
        {
            args = null;
            if (value != null)
                foreach (MethodInfo m in candidates)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
                    {
                        args = new object[] { value };
                        return m;
                    }
                }
            foreach (MethodInfo m in candidates)
                if (m.GetParameters().Length == 0)
                    return m;
            if (value == null)
                foreach (MethodInfo m in candidates)
                    if (!m.GetParameters()[0].ParameterType.IsValueType)
                    {
                        args = new object[] { null };
                        return m;
                    }
            return null;
        }

        // SendMessage / BroadcastMessage: every script of an active object (disabled ones too).
        internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool children)
        {
            bool received = go.activeInHierarchy && Deliver(go, name, value, children);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        private static bool Deliver(GameObject go, string name, object value, bool children)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is null || mb.destroyed)
                    continue;
                MethodInfo[] candidates = Lookup(mb.GetType(), name);
                if (candidates.Length == 0)
                    continue;
                received = true;
                MethodInfo m = Pick(candidates, value, out object[] args);
                if (m == null)
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong parameters");
                else
                    Run(mb, m, args);
            }
            if (children)
                foreach (Transform t in go.tf.children.ToArray())
                    if (t.go.activeInHierarchy)
                        received |= Deliver(t.go, name, value, true);
            return received;
        }

        // Engine messages (Awake, Start, Update...): the parameterless method, if the script has one.
        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = Parameterless(mb.GetType(), name);
            if (m != null)
                Run(mb, m, null);
        }

        // Calls a parameterless method and returns what it returned (null when it is missing).
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Parameterless(mb.GetType(), name);
            return m == null ? null : Invoke(mb, m, null);
        }

        private static void Run(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            if (Invoke(mb, m, args) is IEnumerator routine)
                mb.StartCoroutine(routine);
        }

        // An exception in a script is logged and the frame goes on, as in Unity.
        private static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // A component class by name, searched in every loaded assembly.
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found))
                return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types.Where(t => t != null).ToArray();
                }
                found = all.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (found != null)
                {
                    types[name] = found;
                    break;
                }
            }
            return found;
        }
    }
}
