// Stand-in for the Unity engine: Debug, Resources, SerializeField, Application and UnityAction, with
// only the members Program calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The engine's log, written to the console.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Writes a formatted message to standard output.
        /// </summary>
        public static void LogFormat(string format, params object[] args)
        {
            Console.WriteLine(format, args);
        }

        /// <summary>
        /// Writes a formatted error to standard error.
        /// </summary>
        public static void LogErrorFormat(string format, params object[] args)
        {
            Console.Error.WriteLine(format, args);
        }
    }

    /// <summary>
    /// Objects the host registered under a path.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();

        /// <summary>
        /// The object registered under the path, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Object registered;
            Registered.TryGetValue(path, out registered);
            return registered as T;
        }
    }

    /// <summary>
    /// Marks a private field as serialized: the host may set it, and Instantiate copies it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The running player.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// Sends OnApplicationQuit to every live behaviour, then destroys every GameObject.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Host.Running())
            {
                if (!behaviour.Destroyed)
                {
                    Host.Send(behaviour, "OnApplicationQuit");
                }
            }

            foreach (GameObject gameObject in Host.Live.ToArray())
            {
                gameObject.DestroyAll();
            }
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// A two-argument callback.
    /// </summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
