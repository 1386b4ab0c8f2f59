// Stand-in for the Unity engine: UnityEngine.Object, with only the members Program calls.
namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object.
    /// </summary>
    public class Object
    {
        private string _name;

        /// <summary>
        /// The object's name; a component answers with its GameObject's name.
        /// </summary>
        public string name
        {
            get
            {
                Component component = this as Component;
                return component != null ? component.gameObject.name : _name;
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
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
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
    }
}
