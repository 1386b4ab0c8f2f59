using System;
using System.Collections.Generic;
using System.IO;
using SYBEVAN.DependencyInjection;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Context;
using SYBEVAN.DependencyInjection.Factories;
using SYBEVAN.DependencyInjection.Installers;
using SYBEVAN.Logging;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Captures the console and leaves no static state behind: quits the engine and ends the shared
    /// ticker.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        private readonly TextWriter _out = Console.Out;
        private readonly TextWriter _error = Console.Error;
        protected readonly StringWriter Output = new StringWriter();
        protected readonly StringWriter Errors = new StringWriter();
        protected readonly Calls Calls = new Calls();

        protected EngineTest()
        {
            Console.SetOut(Output);
            Console.SetError(Errors);
        }

        public void Dispose()
        {
            Application.Quit();
            ProjectContext.SceneContainer = null;
            new Container().DisposeTickers();
            Console.SetOut(_out);
            Console.SetError(_error);
        }

        /// <summary>
        /// An inactive GameObject holding a context, its installer and, when asked, a Probe.
        /// </summary>
        protected static T BuildContext<T>(string name, Action<IContainer> install, bool withProbe = true)
            where T : Context
        {
            GameObject gameObject = new GameObject(name);
            gameObject.SetActive(false);
            T context = gameObject.AddComponent<T>();
            TestInstaller installer = gameObject.AddComponent<TestInstaller>();
            installer.Install = install;
            Host.SetField(context, "_installers", new List<MonoInstaller> { installer });
            if (withProbe)
            {
                Host.SetField(context, "_components", new List<MonoBehaviour> { gameObject.AddComponent<Probe>() });
            }

            return context;
        }

        /// <summary>
        /// Registers the ProjectContext prefab; its installer binds Calls and a "project" Marker.
        /// </summary>
        protected void RegisterProject(bool withProbe = false)
        {
            ProjectContext project = BuildContext<ProjectContext>("Project", container =>
            {
                container.Bind<Calls>().AsSingle(Calls);
                container.Bind<Marker>().AsSingle(new Marker("project"));
            }, withProbe);
            Host.AddResource("Context/ProjectContext", project);
        }

        protected static SceneContext StartScene(string name, Action<IContainer> install, bool withProbe = true)
        {
            SceneContext scene = BuildContext<SceneContext>(name, install, withProbe);
            scene.gameObject.SetActive(true);
            Host.Frame();
            return scene;
        }
    }

    public sealed class TestInstaller : MonoInstaller
    {
        public Action<IContainer> Install;

        public override void InstallBindings(IContainer container)
        {
            Install(container);
        }
    }

    public sealed class Calls : List<string>
    {
    }

    public sealed class Marker
    {
        public Marker(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public sealed class Service : ILateInitialize, IEarlyDisposable, IDisposable
    {
        private readonly Calls _calls;

        public Service(Calls calls)
        {
            _calls = calls;
            _calls.Add("service created");
        }

        public void LateInitialize()
        {
            _calls.Add("service late");
        }

        public void EarlyDispose()
        {
            _calls.Add("service early");
        }

        public void Dispose()
        {
            _calls.Add("service dispose");
        }
    }

    /// <summary>
    /// A context's component: records its injection and the Marker its delayed injection finds.
    /// </summary>
    public sealed class Probe : MonoBehaviour, IInitialize, IDelayedInitialize
    {
        [Inject]
        public Calls Calls { get; set; }

        [DelayInject]
        public Marker Marker { get; set; }

        public void Initialize()
        {
            Calls.Add("initialize");
        }

        public void DelayedInitialize()
        {
            Calls.Add("delay " + Marker.Name);
        }
    }

    public sealed class RecordingLog : ISBMLog
    {
        public readonly List<string> Lines = new List<string>();

        public void Log(string format, params object[] args)
        {
            Lines.Add(string.Format(format, args));
        }

        public void LogError(string format, params object[] args)
        {
            Lines.Add("error: " + string.Format(format, args));
        }
    }

    public sealed class Bullet : Poolable
    {
    }

    public sealed class Coin : MonoPoolable
    {
        public bool Destroyed;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Destroyed = true;
        }
    }

    public sealed class CoinFactory : MonoFactory<Coin>
    {
        public CoinFactory(Coin prefab, int initialSize) : base(prefab, initialSize)
        {
        }
    }
}
