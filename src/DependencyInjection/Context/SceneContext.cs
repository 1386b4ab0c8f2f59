/*
 * Owns one scene's container, parented to the project container, and publishes it as
 * ProjectContext.SceneContainer in Start. When the project is ready, bindings are installed and
 * injected at once; otherwise installation waits for the project's ready signal. Each listed
 * component is then passed to DelayInject. On destroy the signal handler is unregistered and the
 * container disposed.
 */
using SYBEVAN.DependencyInjection.Containers;

namespace SYBEVAN.DependencyInjection.Context
{
    public sealed class SceneContext : Context
    {
        private IContainer _container;

        public IContainer Container
        {
            get { return _container; }
        }

        private void Start()
        {
            Log("Starting SceneContext: {0}", name);

            // Reading ProjectContainer builds the project context first if needed, so project
            // bindings exist as this container's parent before the scene's installers run.
            _container = new Container(ProjectContext.ProjectContainer);

            // GameObjectContext reads this slot in Awake and after each scene change to choose its
            // parent container.
            ProjectContext.SceneContainer = _container;

            if (!ProjectContext.Ready)
            {
                ProjectContext.ReadySignal.Register(OnProjectInstalled);
            }
            else
            {
                InstallInject();
            }
            
            for (int index = 0; index < _components.Count; index++)
            {
                UnityEngine.Component unityComponent = _components[index];

                _container.DelayInject(unityComponent);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            Log("Destroying SceneContext: {0}", name);

            if (ProjectContext.ReadySignal != null)
            {
                ProjectContext.ReadySignal.UnRegister(OnProjectInstalled);
            }

            if (_container != null)
            {
                _container.Dispose();
            }
        }

        protected override void InstallBindings()
        {
            if (_installers != null && _installers.Count > 0)
            {
                for (int index = 0; index < _installers.Count; index++)
                {
                    var installer = _installers[index];

                    if (installer != null)
                    {
                        installer.InstallBindings(_container);
                    }
                }
            }
        }

        protected override void Inject()
        {
            if (_container != null)
            {
                // The scene context injects itself and creates non-lazy objects before injecting
                // the components and running LateInitialize.
                _container.Inject<SceneContext>(this);
                _container.CreateNoNLazyObjects();
            }

            if (_components != null && _components.Count > 0)
            {
                if (_container != null)
                {
                    for (int index = 0; index < _components.Count; index++)
                    {
                        UnityEngine.Component unityComponent = _components[index];

                        _container.Inject(unityComponent);
                    }

                    _container.LateInitialize();
                }
            }
        }

        /// <summary>
        /// Runs when the project's ready signal fires, performing the install and inject that Start
        /// deferred.
        /// </summary>
        private void OnProjectInstalled()
        {
            InstallInject();
        }
    }
}
