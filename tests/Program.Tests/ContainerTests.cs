using System;
using SYBEVAN.DependencyInjection;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Exceptions;
using SYBEVAN.DependencyInjection.Providers;
using SYBEVAN.Tickers;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public interface IFoo
    {
    }

    public sealed class Dependency
    {
    }

    public sealed class Foo : IFoo
    {
        public Foo(Dependency dependency)
        {
            Dependency = dependency;
        }

        public Dependency Dependency { get; }
    }

    public sealed class Counted
    {
        public Counted(int count, string name)
        {
            Count = count;
            Name = name;
        }

        public int Count { get; }
        public string Name { get; }
    }

    public sealed class Target : IInitialize
    {
        [Inject]
        public Dependency Dependency { get; set; }

        [Inject]
        public IContainer Container { get; set; }

        public bool InitializedWithDependency;

        public void Initialize()
        {
            InitializedWithDependency = Dependency != null;
        }
    }

    public sealed class Late : IDelayedInitialize
    {
        [DelayInject]
        public Marker Marker { get; set; }

        public int DelayedInitializeCalls;

        public void DelayedInitialize()
        {
            DelayedInitializeCalls++;
        }
    }

    public sealed class CountingProvider : IProvider<Dependency>
    {
        public int Created;

        public Type Contract
        {
            get { return typeof(Dependency); }
        }

        public ProviderType Type
        {
            get { return ProviderType.Transient; }
        }

        public bool HasInstance
        {
            get { return true; }
        }

        public object Create()
        {
            Created++;
            return new Dependency();
        }
    }

    public sealed class Disposer : IEarlyDisposable, IDisposable, ITickable
    {
        private readonly Calls _calls;

        public Disposer(Calls calls)
        {
            _calls = calls;
        }

        public void EarlyDispose()
        {
            _calls.Add("early");
        }

        public void Dispose()
        {
            _calls.Add("dispose");
        }

        public void Tick()
        {
            _calls.Add("tick");
        }
    }

    public sealed class Plain : IDisposable
    {
        private readonly Calls _calls;

        public Plain(Calls calls)
        {
            _calls = calls;
        }

        public void Dispose()
        {
            _calls.Add("plain dispose");
        }
    }

    public sealed class Holder
    {
        [Inject]
        public Needy Needy { get; set; }
    }

    public sealed class Needy
    {
        public Needy(Holder holder)
        {
        }
    }

    public class ContainerTests : EngineTest
    {
        [Fact]
        public void BindAndBuildInjectsConstructor()
        {
            Container container = new Container();
            container.Bind<Dependency>().AsSingle<Dependency>();
            container.Bind<IFoo>().AsSingle<Foo>();

            Foo foo = Assert.IsType<Foo>(container.Build<IFoo>());

            Assert.Same(container.Build<Dependency>(), foo.Dependency);
            Assert.Same(foo, container.Build<IFoo>());
        }

        [Fact]
        public void BindingKinds()
        {
            Container container = new Container();
            Dependency single = new Dependency();
            container.Bind<Dependency>().AsSingle(single);
            container.BindSelf<Calls>();
            container.Bind<IFoo>().AsTransient<Foo>();
            CountingProvider provider = new CountingProvider();
            Container factoryContainer = new Container();
            factoryContainer.Bind<Dependency>().ToFactory(provider);

            Assert.Same(single, container.Build<Dependency>());
            Assert.Same(container.Build<Calls>(), container.Build<Calls>());
            Assert.NotSame(container.Build<IFoo>(), container.Build<IFoo>());
            Assert.Same(single, ((Foo)container.Build<IFoo>()).Dependency);
            Assert.NotSame(factoryContainer.Build<Dependency>(), factoryContainer.Build<Dependency>());
            Assert.Equal(2, provider.Created);
        }

        [Fact]
        public void BuildOfUnboundTypeThrows()
        {
            Container container = new Container();

            Assert.Throws<NullReferenceException>(() => container.Build<Dependency>());
        }

        [Fact]
        public void WithArgumentsFillsUnresolvedParameters()
        {
            Container container = new Container();
            container.Bind<Counted>().AsSingle<Counted>().WithArguments(3, "three");
            Container wrong = new Container();
            wrong.Bind<Counted>().AsSingle<Counted>().WithArguments("three", 3);
            Container transient = new Container();
            transient.Bind<Counted>().AsTransient<Counted>().WithArguments(3, "three");

            Counted counted = container.Build<Counted>();
            transient.Build<Counted>();
            Counted again = transient.Build<Counted>();

            Assert.Equal(3, counted.Count);
            Assert.Equal("three", counted.Name);
            Assert.Equal(3, again.Count);
            Assert.Equal("three", again.Name);
            Assert.Throws<TypeMismatchException>(() => wrong.Build<Counted>());
        }

        [Fact]
        public void ChainedBindReachesEveryContract()
        {
            Container container = new Container();
            Foo foo = new Foo(null);

            container.Bind<IFoo>().Bind<Foo>().AsSingle(foo);

            Assert.Same(foo, container.Build<IFoo>());
            Assert.Same(foo, container.Build<Foo>());
        }

        [Fact]
        public void InjectSetsPropertiesThenInitializes()
        {
            Container container = new Container();
            container.Bind<Dependency>().AsSingle<Dependency>();
            Target target = new Target();

            Assert.Same(target, container.Inject(target));

            Assert.Same(container.Build<Dependency>(), target.Dependency);
            Assert.Same(container, target.Container);
            Assert.True(target.InitializedWithDependency);
            Assert.Throws<NullReferenceException>(() => new Container().Inject(new Target()));
        }

        [Fact]
        public void ConstructorArgumentThatIsTheInjectedInstanceThrows()
        {
            Container container = new Container();
            Holder holder = new Holder();
            container.Bind<Holder>().AsSingle(holder);
            container.Bind<Needy>().AsSingle<Needy>();
            Container later = new Container();
            later.Bind<Holder>().AsSingle(holder);
            later.Bind<Needy>().AsSingle(new Needy(null));
            later.Inject(holder);
            later.Release<Needy>();
            later.Bind<Needy>().AsTransient<Needy>();

            Assert.Throws<BadPracticeException>(() => container.Inject(holder));
            Assert.NotNull(later.Build<Needy>());
        }

        [Fact]
        public void DelayInjectInitializesOnlyWhenSomethingWasSet()
        {
            Container parent = new Container();
            parent.Bind<Late>().AsSingle(new Late());
            parent.Bind<Marker>().AsSingle(new Marker("parent"));
            Container child = new Container(parent);
            Late unset = new Late();
            Late late = new Late();

            new Container().DelayInject(unset);
            child.DelayInject(late);
            child.DelayInject<Late, Late>();

            Assert.Null(unset.Marker);
            Assert.Equal(0, unset.DelayedInitializeCalls);
            Assert.Equal("parent", late.Marker.Name);
            Assert.Equal(1, late.DelayedInitializeCalls);
            Assert.Equal(1, parent.Build<Late>().DelayedInitializeCalls);
        }

        [Fact]
        public void NonLazyObjectsAreCreatedThenLateInitialized()
        {
            Container container = new Container();
            container.Bind<Calls>().AsSingle(Calls);
            container.Bind<Service>().AsSingle<Service>().NonLazy();

            Assert.Empty(Calls);
            container.CreateNoNLazyObjects();
            container.LateInitialize();

            Assert.Equal(new[] { "service created", "service late" }, Calls);
            container.Build<Service>();
            Assert.Equal(2, Calls.Count);
        }

        [Fact]
        public void HierarchyFallsBackToParentOnlyForInjection()
        {
            Container parent = new Container();
            parent.Bind<Dependency>().AsSingle<Dependency>();
            Container child = new Container(parent);
            child.Bind<IFoo>().AsSingle<Foo>();
            Container link = new Container();
            Dependency linked = new Dependency();
            link.Bind<Dependency>().AsSingle(linked);

            Assert.Same(parent.Build<Dependency>(), ((Foo)child.Build<IFoo>()).Dependency);
            Assert.Null(child.Get(typeof(Dependency)));
            Assert.Throws<NullReferenceException>(() => child.Build<Dependency>());
            child.CreateCrossLink(link);
            Assert.Same(linked, child.Get(typeof(Dependency), typeof(Foo)));
            child.Release<IFoo>();
            Assert.Null(child.Get(typeof(IFoo)));
        }

        [Fact]
        public void DisposeEarlyDisposesFirstAndRemovesTickers()
        {
            Container container = new Container();
            container.Bind<Calls>().AsSingle(Calls);
            container.Bind<Plain>().AsTransient<Plain>();
            container.Bind<Disposer>().AsSingle<Disposer>();
            Container other = new Container();
            Calls otherCalls = new Calls();
            other.Bind<Calls>().AsSingle(otherCalls);
            other.Bind<Disposer>().AsSingle<Disposer>();

            container.Build<Plain>();
            container.Build<Disposer>();
            other.Build<Disposer>();
            Host.Frame();
            container.Dispose();
            Host.Frame();
            other.DisposeTickers();
            Host.Frame();

            Assert.Equal(new[] { "tick", "early", "plain dispose", "dispose" }, Calls);
            Assert.Equal(new[] { "tick", "tick" }, otherCalls);
        }
    }
}
