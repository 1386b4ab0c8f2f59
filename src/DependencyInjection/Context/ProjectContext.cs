/*
 * Holds the process-wide project container as a lazily built singleton. The first read of
 * ProjectContainer creates the container and the ready signal, instantiates the ProjectContext
 * prefab from Resources, installs and injects it, sets Ready, fires the signal and keeps the
 * instance across scene loads. SceneContainer is a static slot that a scene context fills with its
 * own container so game-object contexts can parent to it. On each active-scene change the listed
 * components are delay-injected again. On application quit the container's tickers and the
 * container are disposed and the static references cleared.
 */
using System;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Signals;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace SYBEVAN.DependencyInjection.Context
{
    public sealed class ProjectContext : Context
    {
        private static readonly string ProjectContextPath = "Context/ProjectContext";

        private static IContainer _projectContainer = null;
        private static IContainer _sceneContainer = null;
        private static ProjectContext _instance = null;
        private static ProjectInstalledSignal _readySignal = null;

        public static IContainer ProjectContainer
        {
            get
            {
                // The first access builds the singleton. The signal and container exist before the
                // prefab is instantiated because installers bind into _projectContainer during
                // InstallInject.
                if (_instance == null)
                {
                    _readySignal = new ProjectInstalledSignal();
                    _projectContainer = new Container(null);

                    // A ProjectContext prefab must exist at Resources/Context/ProjectContext. The
                    // container and signal are created above so that the installers have a
                    // container to bind into during InstallInject.
                    _instance = GameObject.Instantiate(Resources.Load<ProjectContext>(ProjectContextPath));

                    _instance.InstallInject();
                    
                    // Ready is set before the signal fires, so handlers such as
                    // SceneContext.OnProjectInstalled see the project as installed.
                    Ready = true;

                    _readySignal.Fire();

                    // The handler is subscribed here rather than in Awake, so only the singleton
                    // instance reacts to scene changes.
                    SceneManager.activeSceneChanged += _instance.OnSceneChanged;

                    GameObject.DontDestroyOnLoad(_instance);
                }

                return _projectContainer;
            }
        }

        public static ProjectInstalledSignal ReadySignal
        {
            get { return _readySignal; }
        }

        public static bool Ready
        {
            get;
            private set;
        }

        public static IContainer SceneContainer
        {
            get { return _sceneContainer; }
            set
            {
                _sceneContainer = value;
            }
        }
        
        private void OnApplicationQuit()
        {
            SceneManager.activeSceneChanged -= OnSceneChanged;

            _logger.Log("Project Context Cleanup");
            
            if (_projectContainer != null)
            {
                _projectContainer.DisposeTickers();
                _projectContainer.Dispose();
            }

            // With _instance cleared, a later read of ProjectContainer would build a fresh project
            // context and container.
            _readySignal = null;
            
            _instance = null;
            _projectContainer = null;

            // Forces a full collection and waits for pending finalizers, so the released container
            // graph is finalized during quit.
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            GC.WaitForPendingFinalizers();
        }

        protected override void InstallBindings()
        {
            if(_installers != null && _installers.Count > 0)
            {
                for(int index = 0; index < _installers.Count; index++)
                {
                    var installer = _installers[index];

                    if(installer != null)
                    {
                        // The installers bind into the static project container, which the
                        // ProjectContainer getter creates before calling InstallInject.
                        installer.InstallBindings(_projectContainer);
                    }
                }
            }
        }

        protected override void Inject()
        {
            if (_projectContainer != null)
            {
                // Unlike the other contexts, this one does not inject itself. It only creates
                // non-lazy objects, then injects the components and runs LateInitialize.
                _projectContainer.CreateNoNLazyObjects();
            }

            if (_components != null && _components.Count > 0)
            {
                if(_projectContainer != null)
                {
                    for (int index = 0; index < _components.Count; index++)
                    {
                        Component unityComponent = _components[index];
                        
                        _projectContainer.Inject(unityComponent);
                    }

                    _projectContainer.LateInitialize();
                }
            }
        }

        private void OnSceneChanged(Scene previous, Scene next)
        {
            if (_components != null && _components.Count > 0)
            {
                if (_projectContainer != null)
                {
                    for (int index = 0; index < _components.Count; index++)
                    {
                        Component unityComponent = _components[index];

                        _projectContainer.DelayInject(unityComponent);
                    }
                }
            }
        }
    }
}
