using System;
using System.Collections;
using UnityEngine;

namespace SYBEVAN.DependencyInjection
{
    /// <summary>
    /// Handles the coroutines of any mono-behaviour
    /// </summary>
    public interface ICoroutine : IDisposable
    {
        /// <summary>
        /// Starts a corouting with a reference for use
        /// </summary>
        /// <param name="coroutine"></param>
        /// <returns></returns>
        Coroutine StartCoroutine(IEnumerator coroutine);

        /// <summary>
        /// Used to create cached coroutine to pass around.
        /// </summary>
        /// <param name="coroutine"></param>
        /// <returns></returns>
        SYBEVANCoroutine SYBEVANStartCoroutine(IEnumerator coroutine);

        /// <summary>
        /// Used to create cached coroutine to pass around.
        /// </summary>
        /// <param name="coroutine"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        SYBEVANCoroutine<T> SYBEVANStartCoroutine<T>(IEnumerator coroutine);

        /// <summary>
        /// Stop with the same IEnumerator or Coroutine reference that was used to start. A newly
        /// created enumerator of the same method is a different object.
        /// </summary>
        void StopCoroutine(IEnumerator routine);
        void StopCoroutine(Coroutine routine);
        void StopAllCoroutines();
    }
}
