using System;
using SYBEVAN.DependencyInjection.Containers;
using SYBEVAN.DependencyInjection.Context;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// <summary>
    /// Leaves no static state behind: quits the engine and ends the shared ticker.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        public void Dispose()
        {
            Application.Quit();
            ProjectContext.SceneContainer = null;
            new Container().DisposeTickers();
        }
    }
}
