using System;
using System.Collections.Generic;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Context;
using SYBEVAN.DependencyInjection.Factories;
using SYBEVAN.DependencyInjection.Installers;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Plays Unity's part through the stand-in (stubs/UnityEngine): the editor's prefab and scene
    /// objects, the frames, a scene change and the quit.
    /// </summary>
    public static class Start
    {
        public static void Main()
        {
            // The ProjectContext prefab, kept under Resources as the editor would.
            GameObject projectPrefab = new GameObject("ProjectContext");
            projectPrefab.SetActive(false);
            GameObject.DontDestroyOnLoad(projectPrefab);
            ProjectContext project = projectPrefab.AddComponent<ProjectContext>();
            Host.SetField(project, "_installers", new List<MonoInstaller> { projectPrefab.AddComponent<ProjectInstaller>() });
            Host.SetField(project, "_components", new List<MonoBehaviour> { projectPrefab.AddComponent<Hud>() });
            Host.AddResource("Context/ProjectContext", project);

            // 1, 2. The first scene; its SceneContext starts on the first frame and builds the project.
            SceneContext scene = BuildScene("Level1", true);
            Console.WriteLine("-- frame 1");
            Host.Frame();
            Console.WriteLine($"[scene] {scene.Container.Build<Level>().Name} reaches its parent: " +
                              $"score {((IScore)scene.Container.Get(typeof(IScore), null)).Points}");

            // 3. A game object context spawned in the scene and kept across scene loads.
            GameObject watchObject = new GameObject("Watch");
            watchObject.SetActive(false);
            GameObjectContext objectContext = watchObject.AddComponent<GameObjectContext>();
            Host.SetField(objectContext, "_installers", new List<MonoInstaller> { watchObject.AddComponent<ObjectInstaller>() });
            Host.SetField(objectContext, "_components", new List<MonoBehaviour> { watchObject.AddComponent<Watch>() });
            GameObject.DontDestroyOnLoad(watchObject);
            watchObject.SetActive(true);
            for (int frame = 2; frame <= 3; frame++)
            {
                Console.WriteLine($"-- frame {frame}");
                Host.Frame();
            }

            // 4. Pools.
            ObjectFactory<Bullet> bullets = scene.Container.Build<ObjectFactory<Bullet>>();
            bullets.Spawn();
            bullets.Spawn();
            Bullet third = bullets.Spawn();
            bullets.Despawn(third);
            Console.WriteLine($"[pool] bullets: pool size {bullets.PoolSize}, active {bullets.GetTotalActive()}");
            bullets.PrintPoolDetails();

            GameObject coinPrefab = new GameObject("Coin");
            coinPrefab.SetActive(false);
            GameObject.DontDestroyOnLoad(coinPrefab);
            MonoDepot<Coin, CoinFactory> depot = scene.Container.Build<MonoDepot<Coin, CoinFactory>>();
            int hash = MonoDepotHelper.GenerateHash(1, 0);
            depot.AddFactory(hash, coinPrefab.AddComponent<Coin>());
            Coin coin = depot.Spawn(hash);
            Coin other = depot.Spawn(hash);
            depot.Despawn(hash, coin);
            Console.WriteLine($"[pool] coins: {depot.Depot[hash].PoolSize} made, active {depot.Depot[hash].GetTotalActive()}, " +
                              $"second active object {other.gameObject.activeSelf}, can spawn {depot.CanSpawn(hash)}");
            depot.Spawn(MonoDepotHelper.GenerateHash(2, 0));

            // 5. A scene change: the first scene's context is destroyed, the second starts next frame.
            Console.WriteLine("-- load Level2");
            SceneManager.LoadScene("Level2");
            BuildScene("Level2", false);
            Console.WriteLine("-- frame 4");
            Host.Frame();

            // 6. Quit.
            Console.WriteLine("-- quit");
            Application.Quit();
        }

        /// <summary>
        /// The scene's objects: a SceneContext with its installer and, where given, a component.
        /// </summary>
        private static SceneContext BuildScene(string levelName, bool withPlayer)
        {
            GameObject sceneObject = new GameObject("SceneContext " + levelName);
            sceneObject.SetActive(false);
            SceneContext scene = sceneObject.AddComponent<SceneContext>();
            SceneInstaller installer = sceneObject.AddComponent<SceneInstaller>();
            Host.SetField(installer, "_levelName", levelName);
            Host.SetField(scene, "_installers", new List<MonoInstaller> { installer });
            if (withPlayer)
            {
                Host.SetField(scene, "_components", new List<MonoBehaviour> { sceneObject.AddComponent<Player>() });
            }

            sceneObject.SetActive(true);
            return scene;
        }
    }
}
