using System;
using SYBEVAN.DependencyInjection.Exceptions;
using SYBEVAN.DependencyInjection.Providers;

namespace SYBEVAN.DependencyInjection.Containers
{
    /// <summary>
    /// a container is only allowed to bind once to any type class. the
    /// bind condition class allows us to create a variant of the same type
    /// for container binding.
    /// </summary>
    /// <typeparam name="T">type class should extend and implement IBinder</typeparam>
    public sealed class BindCondition<T> : IInternalBindCondition<T>
    {
        private object[] _parameters;
        private IContainer _container;
        private Type _contractType;
        private IProvider _provider;
        private int _lastParameterUsed;

        public IProvider Provider
        {
            get { return (_provider); }
        }

        /// <summary>
        /// Public constructor; assigns the internal container and creates the contract type via typeof().
        /// </summary>
        /// <param name="container">the container that is invoking this bind condition</param>
        /// <param name="provider">custom provider to be used</param>
        public BindCondition(IContainer container, IProvider provider)
        {
            _parameters = null;
            _container = container;
            _contractType = typeof(T);
            _provider = provider;
            _lastParameterUsed = 0;
        }

        public void Dispose()
        {
            _container = null;
            _parameters = null;
        }

        /// <summary>
        /// Assigns me to a list of non lazy binders to construct on installed scene.
        /// </summary>
        /// <returns>reference to the current bind condition</returns>
        public IBindCondition NonLazy()
        {
            // After Dispose the container is null and this does nothing.
            if (_container != null)
            {
                _container.AddNonLazyObject(this);
            }

            return this;
        }

        /// <summary>
        /// only works with constructor injection. there are three mechanisms for
        /// field and property injection, method invocation, and constructor injection.
        /// we add arguments with the intent to do constructor injection later on.
        /// </summary>
        /// <param name="args">list of objects as arguments to mark injection. these tend to be primitives</param>
        /// <returns>reference to the current bind condition</returns>
        public IBindCondition WithArguments(params object[] args)
        {
            // Replaces any earlier arguments. GetArgument consumes them in order from the first.
            _parameters = args;
            _lastParameterUsed = 0;
            return this;
        }

        /// <summary>
        /// Cycle through the list of set arguments until we reach the end.
        /// </summary>
        /// <returns>object argument at the specified index</returns>
        public object GetArgument(System.Type type)
        {
            object argument = null;

            if (_parameters != null && _parameters.Length > 0)
            {
                // The cursor cycles: after the last argument it starts again at the first, so each
                // construction of WithArguments(3, "a") gets 3 for the int and "a" for the string.
                if (_lastParameterUsed >= _parameters.Length)
                {
                    _lastParameterUsed = 0;
                }

                if (_lastParameterUsed < _parameters.Length)
                {
                    argument = _parameters[_lastParameterUsed++];

                    // Null arguments pass for any type. The reported Index is one-based because
                    // the cursor has already advanced, so a mismatch on the first argument reports
                    // 1.
                    if (argument != null && !type.IsAssignableFrom(argument.GetType()))
                    {
                        throw new TypeMismatchException(string.Format("Type: {0} cannot be assigned for argument: {1} Index: {2}",
                            type, argument, _lastParameterUsed));
                    }
                }
            }

            return argument;
        }

        public IBindCondition BindBase<TBase, TProvider>() where TProvider : TBase
        {
            throw new Exception("This doesn't work :(");
        }
    }
}
