using System.Linq;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Factories;
using SYBEVAN.Logging;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
    public class FactoryTests : EngineTest
    {
        private readonly RecordingLog _log = new RecordingLog();

        private static Coin Prefab(string name)
        {
            GameObject prefabObject = new GameObject(name);
            prefabObject.SetActive(false);
            GameObject.DontDestroyOnLoad(prefabObject);
            return prefabObject.AddComponent<Coin>();
        }

        [Fact]
        public void ObjectFactoryReusesFreeObjectsAndGrowsWhenAllAreInUse()
        {
            Container container = new Container();
            container.Bind<ISBMLog>().AsSingle(_log);
            container.Bind<Bullet>().AsTransient<Bullet>();
            container.Bind<ObjectFactory<Bullet>>().AsSingle<ObjectFactory<Bullet>>().WithArguments(container, 2);

            ObjectFactory<Bullet> factory = container.Build<ObjectFactory<Bullet>>();
            Assert.Equal(2, factory.Objects.Count);
            Assert.Equal(0, factory.GetTotalActive());
            Bullet first = factory.Spawn();
            factory.Spawn();
            factory.Despawn(first);
            Assert.Same(first, factory.Spawn());
            Assert.Equal(2, factory.PoolSize);
            factory.Spawn();
            factory.PrintPoolDetails();

            Assert.Equal(3, factory.PoolSize);
            Assert.Equal(3, factory.GetTotalActive());
            Assert.Equal(new[] { $"Spawn Type: {typeof(Bullet)} PoolSize: 3 Total: 3", "1 1 1" }, _log.Lines);
            factory.CleanUpUsedElements();
            Assert.Equal(0, factory.GetTotalActive());
            Assert.Equal(3, factory.Objects.Count);
            factory.Clear();
            Assert.Empty(factory.Objects);
            factory.Dispose();
            Assert.Null(factory.Objects);
        }

        [Fact]
        public void MonoFactoryClonesThePrefabAndClearDestroysThem()
        {
            Coin prefab = Prefab("Coin");
            CoinFactory factory = new CoinFactory(prefab, 1);

            factory.Initialize();
            Coin first = factory.Spawn();
            Coin second = factory.Spawn();
            factory.Despawn(second);

            Assert.Same(factory.Objects[0], first);
            Assert.Equal(2, factory.PoolSize);
            Assert.DoesNotContain(prefab, factory.Objects);
            Assert.True(first.Active && first.gameObject.activeSelf);
            Assert.False(second.Active || second.gameObject.activeSelf);
            factory.Clear();
            Assert.True(first.Destroyed && second.Destroyed);
            Assert.Empty(factory.Objects);
        }

        [Fact]
        public void MonoFactoryPassesOverClonesASceneLoadDestroyed()
        {
            CoinFactory factory = new CoinFactory(Prefab("Coin"), 2);
            factory.Initialize();
            factory.Spawn();

            SceneManager.LoadScene("Next");
            Assert.Equal(0, factory.GetTotalActive());
            Coin spawned = factory.Spawn();

            Assert.Equal(3, factory.PoolSize);
            Assert.DoesNotContain(spawned, factory.Objects.GetRange(0, 2));
            Assert.True(spawned.Active && spawned.gameObject.activeSelf && !spawned.Destroyed);
        }

        [Fact]
        public void MonoDepotKeepsTheFirstFactoryPerHashAndLogsAMiss()
        {
            Container container = new Container();
            container.Bind<ISBMLog>().AsSingle(_log);
            container.Bind<MonoDepot<Coin, CoinFactory>>().AsSingle<MonoDepot<Coin, CoinFactory>>().WithArguments(1);
            MonoDepot<Coin, CoinFactory> depot = container.Build<MonoDepot<Coin, CoinFactory>>();
            int hash = MonoDepotHelper.GenerateHash(5, 2);

            Assert.False(depot.CanSpawn(hash));
            depot.AddFactory(hash, Prefab("Gold"));
            depot.AddFactory(hash, Prefab("Silver"), 3);
            Coin coin = depot.Spawn(hash);
            depot.Despawn(hash, coin);

            Assert.Equal(8197, hash);
            Assert.True(depot.Contains(hash));
            Assert.True(depot.CanSpawn(hash));
            Assert.Equal("Gold(Clone)", coin.name);
            Assert.Equal(1, depot.Depot[hash].PoolSize);
            Assert.False(coin.Active);
            Assert.Null(depot.Spawn(hash + 1));
            Assert.Equal($"error: This should never happen when spawning! Hash: {hash + 1}", _log.Lines.Single());
            depot.Clear();
            Assert.False(depot.Contains(hash));
            Assert.True(coin.Destroyed);
        }
    }
}
