using System.Collections.Generic;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Context;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
    public class ContextTests : EngineTest
    {
        [Fact]
        public void ProjectContextIsBuiltFromItsPrefabOnFirstAccess()
        {
            RegisterProject(true);

            IContainer project = ProjectContext.ProjectContainer;

            Assert.True(ProjectContext.Ready);
            Assert.Same(project, ProjectContext.ProjectContainer);
            Assert.Same(Calls, project.Build<Calls>());
            Assert.Equal(new[] { "initialize" }, Calls);
            SceneManager.LoadScene("Next");
            Assert.Equal(new[] { "initialize", "delay project" }, Calls);
            Application.Quit();
            Assert.Contains("Project Context Cleanup", Output.ToString());
        }

        [Fact]
        public void SceneContextStartsUnderTheProjectAndDisposesOnDestroy()
        {
            RegisterProject();

            SceneContext scene = StartScene("Scene", container => container.Bind<Service>().AsSingle<Service>().NonLazy());

            Assert.Same(scene.Container, ProjectContext.SceneContainer);
            Assert.Same(Calls, scene.Container.Get(typeof(Calls), null));
            Assert.NotNull(scene.Ticker);
            Assert.Equal(new[] { "service created", "initialize", "service late", "delay project" }, Calls);
            SceneManager.LoadScene("Next");
            Assert.Equal(new[] { "service early", "service dispose" }, Calls.GetRange(4, 2));
        }

        [Fact]
        public void GameObjectContextFollowsTheSceneAcrossLoads()
        {
            RegisterProject();
            StartScene("One", container => container.Bind<Marker>().AsSingle(new Marker("one")), false);
            GameObjectContext context = BuildContext<GameObjectContext>("Object",
                container => container.Bind<Service>().AsSingle<Service>().NonLazy());
            GameObject.DontDestroyOnLoad(context);

            context.gameObject.SetActive(true);
            Host.Frame();
            SceneManager.LoadScene("Two");
            StartScene("Two", container => container.Bind<Marker>().AsSingle(new Marker("two")), false);
            Object.Destroy(context.gameObject);

            Assert.Equal(new[]
            {
                "service created", "initialize", "delay one", "service late", "delay two", "service early",
                "service dispose"
            }, Calls);
        }

        [Fact]
        public void ManualInjectionWaitsAndTheCrossLinkIsSearchedFirst()
        {
            RegisterProject();
            StartScene("One", container => container.Bind<Marker>().AsSingle(new Marker("one")), false);
            GameObjectContext linked = BuildContext<GameObjectContext>("Linked",
                container => container.Bind<Marker>().AsSingle(new Marker("linked")), false);
            GameObjectContext manual = BuildContext<GameObjectContext>("Manual", container => { });
            Host.SetField(manual, "_manualInjection", true);

            linked.gameObject.SetActive(true);
            manual.gameObject.SetActive(true);
            Assert.Empty(Calls);
            manual.CreateCrossLink(linked);
            manual.ManualInject();
            Host.Frame();

            Assert.Equal(new[] { "initialize", "delay linked" }, Calls);
        }

        [Fact]
        public void BehavioursLogThroughTheEngineConsole()
        {
            RegisterProject();
            StartScene("Scene", container => { }, false);
            GameObjectContext context = BuildContext<GameObjectContext>("Broken", container => { }, false);
            Host.SetField(context, "_components", new List<MonoBehaviour> { null });

            context.gameObject.SetActive(true);

            Assert.Contains("Starting SceneContext: Scene", Output.ToString());
            Assert.Contains("Component at index: 0 is null! GameObject: Broken", Errors.ToString());
        }
    }
}
