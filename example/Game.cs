/*
 * Example services, installers and components for three levels of containers: project, scene and
 * game object. Each installer binds its contracts to a container. ProjectInstaller binds the
 * logger and the score. SceneInstaller binds the level with its name, the music, bullets and their
 * factory, and the coin depot. ObjectInstaller binds the clock. Hud, Player and Watch get their
 * properties set by a container and read them only in their initialize callbacks.
 */
using System;
using SYBEVAN.DependencyInjection;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Factories;
using SYBEVAN.DependencyInjection.Installers;
using SYBEVAN.Logging;
using SYBEVAN.Tickers;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// A game service, bound by the project.
    /// </summary>
    public interface IScore
    {
        int Points { get; }
        void Add(int points);
    }

    public sealed class Score : IScore
    {
        /// <summary>
        /// Starts at 0 and only changes through Add, so the total is the sum of every amount added.
        /// </summary>
        private int _points;

        public int Points
        {
            get { return _points; }
        }

        public void Add(int points)
        {
            _points += points;
        }
    }

    public sealed class ProjectInstaller : MonoInstaller
    {
        public override void InstallBindings(IContainer container)
        {
            // The logger and score are bound as singles, one instance per binding.
            container.Bind<ISBMLog>().AsSingle<SBMLog>();
            container.Bind<IScore>().AsSingle<Score>();
        }
    }

    /// <summary>
    /// A component of the project context.
    /// </summary>
    public sealed class Hud : MonoBehaviour, IInitialize
    {
        private IScore _score;

        [Inject]
        public IScore Score
        {
            get { return _score; }
            set { _score = value; }
        }

        public void Initialize()
        {
            // Score must already be injected when Initialize runs; a null Score would throw here.
            Console.WriteLine($"[project] Hud injected, score {Score.Points}");
        }
    }

    /// <summary>
    /// Built with its name from WithArguments.
    /// </summary>
    public sealed class Level
    {
        private string _name;

        public Level(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }
    }

    /// <summary>
    /// A non-lazy scene service.
    /// </summary>
    public sealed class Music : ILateInitialize, IEarlyDisposable, IDisposable
    {
        /// <summary>
        /// Music needs a Level, so building it depends on the Level binding in the same scene
        /// installer.
        /// </summary>
        public Music(Level level)
        {
            Console.WriteLine($"[scene] Music created for {level.Name}");
        }

        public void LateInitialize()
        {
            Console.WriteLine("[scene] Music late initialize");
        }

        public void EarlyDispose()
        {
            Console.WriteLine("[scene] Music early dispose");
        }

        public void Dispose()
        {
            Console.WriteLine("[scene] Music dispose");
        }
    }

    public sealed class Bullet : Poolable
    {
    }

    public sealed class Coin : MonoPoolable
    {
    }

    public sealed class CoinFactory : MonoFactory<Coin>
    {
        public CoinFactory(Coin prefab, int initialSize) : base(prefab, initialSize)
        {
        }
    }

    public sealed class SceneInstaller : MonoInstaller
    {
        [SerializeField]
        private string _levelName = string.Empty;

        public override void InstallBindings(IContainer container)
        {
            // The serialized level name is handed to Level's constructor as its argument.
            container.Bind<Level>().AsSingle<Level>().WithArguments(_levelName);
            container.Bind<Music>().AsSingle<Music>().NonLazy();
            container.Bind<Bullet>().AsTransient<Bullet>();
            // The installer passes its own container and the number 2 as the factory's arguments.
            container.Bind<ObjectFactory<Bullet>>().AsSingle<ObjectFactory<Bullet>>().WithArguments(container, 2);
            // The coin depot takes 1 as its argument; coin factories are added to it later by
            // hash.
            container.Bind<MonoDepot<Coin, CoinFactory>>().AsSingle<MonoDepot<Coin, CoinFactory>>().WithArguments(1);
        }
    }

    /// <summary>
    /// A component of the scene context.
    /// </summary>
    public sealed class Player : MonoBehaviour, IInitialize
    {
        private IScore _score;
        private Level _level;

        [Inject]
        public IScore Score
        {
            get { return _score; }
            set { _score = value; }
        }

        [Inject]
        public Level Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public void Initialize()
        {
            // Add runs before the print, so the printed score includes these points: a score of 0
            // is printed as 10.
            Score.Add(10);
            Console.WriteLine($"[scene] Player injected in {Level.Name}, score {Score.Points}");
        }
    }

    /// <summary>
    /// Ticked once a frame by the shared ticker.
    /// </summary>
    public sealed class Clock : ITickable
    {
        private int _ticks;

        public void Tick()
        {
            // Incremented before printing, so the first tick prints 1 and the third prints 3.
            _ticks++;
            Console.WriteLine($"[object] Clock tick {_ticks}");
        }
    }

    public sealed class ObjectInstaller : MonoInstaller
    {
        public override void InstallBindings(IContainer container)
        {
            container.Bind<Clock>().AsSingle<Clock>().NonLazy();
        }
    }

    /// <summary>
    /// A component of the game object context; it finds the level of whichever scene is loaded.
    /// </summary>
    public sealed class Watch : MonoBehaviour, IDelayedInitialize
    {
        private Clock _clock;
        private Level _level;

        [Inject]
        public Clock Clock
        {
            get { return _clock; }
            set { _clock = value; }
        }

        /// <summary>
        /// DelayInject leaves Level unset when it cannot be resolved, so the read in
        /// DelayedInitialize needs a level bound in a loaded scene.
        /// </summary>
        [DelayInject]
        public Level Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public void DelayedInitialize()
        {
            // A null Level here would throw when Name is read.
            Console.WriteLine($"[object] Watch delay-injected, level {Level.Name}");
        }
    }
}
