/*
 * Base for the scene, project and game-object contexts: a subclass binds its serialized installers
 * into a container in InstallBindings and injects its serialized components in Inject, and on
 * destroy each listed component is removed from the ticker.
 */
using System.Collections.Generic;
using SYBEVAN.DependencyInjection.Installers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace SYBEVAN.DependencyInjection.Context
{
    public abstract class Context : SYBEVANBehaviour
    {
        [SerializeField]
        protected List<MonoInstaller> _installers;

        [SerializeField]
        protected List<MonoBehaviour> _components;

        protected abstract void InstallBindings();

        protected abstract void Inject();

        protected void InstallInject()
        {
            // Bindings are installed first because Inject resolves the components against the
            // bindings the installers have just made.
            InstallBindings();
            Inject();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            if (_ticker != null && _components != null && _components.Count > 0)
            {
                for (int index = 0; index < _components.Count; index++)
                {
                    _ticker.Remove(_components[index] as SYBEVAN.Tickers.IBaseTicker);
                }
            }
        }
    }
}
