using System;
using SYBEVAN.DependencyInjection.Containers;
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
    }
}
