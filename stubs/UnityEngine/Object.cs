// Stand-in for the Unity engine: UnityEngine.Object, with only the members Program calls.
// Only == and != follow the engine's equality; Equals stays by reference.
#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object.
    /// </summary>
    public class Object
    {
        private string _name;

        internal bool Destroyed;

        /// <summary>
        /// The object's name; a component answers with its GameObject's name.
        /// </summary>
        public string name
        {
            get
            {
                return this is Component component ? component.gameObject.name : _name;
            }
            set { _name = value; }
        }

        /// <summary>
        /// Clones the original component's whole GameObject and returns the clone of the original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            return (T)(Object)component.gameObject.Clone(component);
        }

        /// <summary>
        /// Destroys a GameObject with all its components, or a single component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyAll();
            }
            else
            {
                Component component = (Component)obj;
                component.gameObject.Destroy(component);
            }
        }

        /// <summary>
        /// Keeps the target's GameObject alive across LoadScene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.KeepOnLoad = true;
        }

        /// <summary>
        /// As in Unity, a destroyed object (a component is destroyed with its GameObject) equals
        /// null; two live objects are equal only when they are the same object.
        /// </summary>
        public static bool operator ==(Object left, Object right)
        {
            bool leftNull = (object)left == null || left.Destroyed;
            bool rightNull = (object)right == null || right.Destroyed;
            return leftNull || rightNull ? leftNull && rightNull : ReferenceEquals(left, right);
        }

        /// <summary>
        /// The opposite of ==.
        /// </summary>
        public static bool operator !=(Object left, Object right)
        {
            return !(left == right);
        }
    }
}
