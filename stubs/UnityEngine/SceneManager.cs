// Stand-in for the Unity engine: Scene and SceneManager, with only the members Program calls.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
        private string _name;

        internal Scene(string name)
        {
            _name = name;
        }

        /// <summary>
        /// The scene's name.
        /// </summary>
        public string name
        {
            get { return _name; }
        }
    }

    /// <summary>
    /// Loads scenes.
    /// </summary>
    public static class SceneManager
    {
        private static Scene _active;

        /// <summary>
        /// Raised with the previous and the new active scene.
        /// </summary>
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Destroys every GameObject not kept with DontDestroyOnLoad, makes the named scene active
        /// and raises activeSceneChanged.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject gameObject in Host.Live.ToArray())
            {
                if (!gameObject.KeepOnLoad)
                {
                    gameObject.DestroyAll();
                }
            }

            Scene previous = _active;
            _active = new Scene(sceneName);
            activeSceneChanged?.Invoke(previous, _active);
        }
    }
}
