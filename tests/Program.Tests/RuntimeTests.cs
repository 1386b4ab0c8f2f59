/*
 * Runtime tests for the dependency-injection library. Enemy is a behaviour with an injected
 * property and a flag set when it is destroyed, and EveryTicker records each tick kind it receives
 * into Calls. The tests check prefab clones, the per-frame order of tick calls, coroutine stepping
 * and stopping, and signal registration. Frames advance only through Host.Frame, so each assertion
 * sees a known number of frames.
 */
using System.Collections;
using System.Collections.Generic;
using SYBEVAN.DependencyInjection;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Signals;
using SYBEVAN.Tickers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Program.Tests
{
    public sealed class Enemy : SYBEVANBehaviour
    {
        [Inject]
        public Dependency Dependency { get; set; }

        /// <summary>
        /// Set only after base.OnDestroy has run, so a test can tell whether an instance was
        /// destroyed, as the prefab test checks after a scene load.
        /// </summary>
        public bool Destroyed;

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Destroyed = true;
        }
    }

    public sealed class EveryTicker : ITickable, IFixedTickable, ILateTickable, IVariableTickable, IGizmoTicker
    {
        public readonly Calls Calls = new Calls();

        /// <summary>
        /// The shared ticker test turns this off between frames and expects "variable" only in the
        /// frame where it was true.
        /// </summary>
        public bool ConditionalRate { get; set; }

        public void Tick()
        {
            Calls.Add("tick");
        }

        public void FixedTick()
        {
            Calls.Add("fixed");
        }

        public void LateTick()
        {
            Calls.Add("late");
        }

        public void VariableTick()
        {
            Calls.Add("variable");
        }

        public void OnDrawGizmos()
        {
            Calls.Add("gizmos");
        }
    }

    public class RuntimeTests : EngineTest
    {
        [Fact]
        public void AsPrefabGivesAnInjectedClonePerRequest()
        {
            GameObject prefabObject = new GameObject("Enemy");
            // The prefab stays inactive, yet the test expects every built clone to be active.
            prefabObject.SetActive(false);
            Enemy prefab = prefabObject.AddComponent<Enemy>();
            Container container = new Container();
            container.Bind<Dependency>().AsSingle<Dependency>();
            container.Bind<Enemy>().AsPrefab(prefab, true);

            Enemy first = container.Build<Enemy>();
            Enemy second = container.Build<Enemy>();
            // Loading a scene before the asserts checks that a built clone is not destroyed and
            // keeps its injected dependency.
            SceneManager.LoadScene("Next");

            Assert.NotSame(first, second);
            Assert.NotSame(prefab, first);
            Assert.True(first.gameObject.activeSelf);
            Assert.Same(container.Build<Dependency>(), first.Dependency);
            Assert.NotNull(first.Ticker);
            Assert.False(first.Destroyed);
        }

        [Fact]
        public void SharedTickerCallsEachKindEveryFrame()
        {
            Container container = new Container();
            EveryTicker ticker = new EveryTicker { ConditionalRate = true };
            container.Inject(ticker);

            Host.Frame();
            ticker.ConditionalRate = false;
            Host.Frame();

            // The expected order per frame is fixed, tick, variable, late, gizmos, so the first
            // frame gives five entries and the second gives four without variable.
            Assert.Equal(new[] { "fixed", "tick", "variable", "late", "gizmos", "fixed", "tick", "late", "gizmos" },
                ticker.Calls);
        }

        [Fact]
        public void CoroutinesRunUntilTheyEndOrStop()
        {
            Enemy runner = new GameObject("Runner").AddComponent<Enemy>();
            List<int> steps = new List<int>();

            // Starting a coroutine runs its first step at once, so both starts add 0. The first
            // frame adds 1 to counting and the second ends it. The coroutine started through
            // ICoroutine adds 0 before Dispose stops it, giving 0, 0, 1, 0.
            SYBEVANCoroutine<int> counting = runner.SYBEVANStartCoroutine<int>(Count(2, steps));
            SYBEVANCoroutine stopped = runner.SYBEVANStartCoroutine(Count(5, steps));
            stopped.Stop();
            Assert.Equal(0, counting.Value);
            Host.Frame();
            Assert.True(counting.IsRunning);
            Assert.Equal(1, counting.Value);
            Host.Frame();
            ICoroutine coroutine = runner;
            coroutine.StartCoroutine(Count(5, steps));
            coroutine.Dispose();
            Host.Frame();

            Assert.False(counting.IsRunning);
            Assert.False(stopped.IsRunning);
            Assert.Equal(new[] { 0, 0, 1, 0 }, steps);
        }

        /// <summary>
        /// Adds each index to steps before yielding it, so steps shows how far each coroutine got
        /// and counting.Value follows the last yielded number.
        /// </summary>
        private static IEnumerator Count(int count, List<int> steps)
        {
            for (int index = 0; index < count; index++)
            {
                steps.Add(index);
                yield return index;
            }
        }

        [Fact]
        public void SignalCallsRegisteredHandlers()
        {
            ProjectInstalledSignal signal = new ProjectInstalledSignal();
            int calls = 0;
            System.Action handler = () => calls++;

            signal.Register(handler);
            signal.Fire();
            // After UnRegister the second Fire must not reach the handler, so calls stays at 1.
            signal.UnRegister(handler);
            signal.Fire();

            Assert.Equal(1, calls);
        }
    }
}
