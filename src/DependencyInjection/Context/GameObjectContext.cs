/*
 * Gives one game object its own child container, parented to the current scene container or, when
 * no scene has published one, to the project container. Awake builds the container and installs
 * bindings, injecting at once unless manual injection is set, in which case ManualInject must be
 * called later. Start hands each listed component to DelayInject, runs LateInitialize and
 * subscribes to active-scene changes. On each change a coroutine waits a frame, reparents the
 * container to the scene container set by then, and delay-injects the components again. OnDestroy
 * disposes the container, stops that coroutine and unsubscribes.
 */
using SYBEVAN.DependencyInjection.Containers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace SYBEVAN.DependencyInjection.Context
{
    public sealed class GameObjectContext : Context
    {
        private IContainer _container;
        private SYBEVANCoroutine _delayInjectionRoutine;

        [SerializeField]
        private bool _manualInjection = false;
        
        protected override void Awake()
        {
            base.Awake();

            // SceneContainer is only a static slot filled by a SceneContext's Start. Reading
            // ProjectContainer on the fallback builds the project context if it does not exist
            // yet.
            IContainer parent = ProjectContext.SceneContainer;

            if(parent == null)
            {
                parent = ProjectContext.ProjectContainer;
            }

            _container = new Container(parent);

            if (!_manualInjection)
            {
                InstallInject();
            }
            else
            {
                InstallBindings();
            }
        }

        private void Start()
        {
            if (_components != null && _components.Count > 0)
            {
                if (_container != null)
                {
                    for (int index = 0; index < _components.Count; index++)
                    {
                        Component unityComponent = _components[index];

                        _container.DelayInject(unityComponent);
                    }

                    _container.LateInitialize();

                    // Subscribing only happens when there are components and a container.
                    // OnDestroy still unsubscribes unconditionally, which is harmless for a C#
                    // event that was never subscribed.
                    SceneManager.activeSceneChanged += OnSceneChanged;
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // clean up any garbage
            if (_container != null)
            {
                _container.Dispose();
            }

            if (_delayInjectionRoutine != null && _delayInjectionRoutine.IsRunning)
            {
                _delayInjectionRoutine.Stop();
            }

            SceneManager.activeSceneChanged -= OnSceneChanged;

            _container = null;
            _delayInjectionRoutine = null;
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
                // The context injects itself and creates the non-lazy objects before any listed
                // component is injected, so components can depend on them.
                _container.Inject<GameObjectContext>(this);
                _container.CreateNoNLazyObjects();
            }

            if (_components != null && _components.Count > 0)
            {
                if(_container != null)
                {
                    for (int index = 0; index < _components.Count; index++)
                    {
                        Component unityComponent = _components[index];

                        if (unityComponent != null)
                        {
                            _container.Inject(unityComponent);
                        }
                        else
                        {
                            LogError("Component at index: {0} is null! GameObject: {1}", index, name);
                        }
                    }
                }
            }
        }

        public void ManualInject()
        {
            // It does nothing unless the serialized flag is set, so it cannot repeat the injection
            // Awake already performed.
            if (_manualInjection)
            {
                Inject();
            }
        }

        public void CreateCrossLink(GameObjectContext crossLink)
        {
            // Links this container to the other context's container. crossLink must not be null.
            _container.CreateCrossLink(crossLink._container);
        }
        
        private System.Collections.IEnumerator DelayInjection()
        {
            // The one-frame wait gives the new scene's SceneContext a chance to run Start, which
            // assigns ProjectContext.SceneContainer, before that value is read here.
            yield return null;

            if(_container != null)
            {
                _container.Parent(ProjectContext.SceneContainer);
            }

            if (_components != null && _components.Count > 0)
            {
                if (_container != null)
                {
                    for (int index = 0; index < _components.Count; index++)
                    {
                        Component unityComponent = _components[index];

                        _container.DelayInject(unityComponent);
                    }
                }
            }
        }

        private void OnSceneChanged(Scene previous, Scene next)
        {
            // Inactive or disabled contexts skip reinjection. The routine handle is kept so that
            // OnDestroy can stop one still running.
            if (isActiveAndEnabled)
            {
                _delayInjectionRoutine = SYBEVANStartCoroutine(DelayInjection());
            }
        }
    }
}
