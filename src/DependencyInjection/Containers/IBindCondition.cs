namespace SYBEVAN.DependencyInjection.Containers
{
    /// <summary>
    /// Returned after a binding. Arguments from WithArguments are looked up by parameter type, and
    /// only for constructor parameters the containers could not resolve.
    /// </summary>
    public interface IBindCondition
    {
        /// <summary>
        /// Used to pass arguments into the instance being constructed via the DI
        /// NOTE: The only instance that this supports right now is a Constructor injection.
        /// This goes with the way we structured our DI system.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        IBindCondition WithArguments(params object[] args);

        /// <summary>
        /// A Lazy way of specifying that an object is created when BindingCreation happens during the Context setup process.
        /// </summary>
        /// <returns></returns>
        IBindCondition NonLazy();

        /// <summary>
        /// To be used with a Factory V.S. a normal binding.
        /// In order to use this feature, you have to use the Bind<T> through the container.
        /// Example: container.Bind<TBase>.BindBase<TBase, TSpecific<TBase>>.ToFactory(new FactoryDefinition())
        /// </summary>
        /// <typeparam name="TBase"></typeparam>
        /// <typeparam name="TProvider"></typeparam>
        /// <returns></returns>
        IBindCondition BindBase<TBase, TProvider>() where TProvider : TBase;
    }

    /// <summary>
    /// The condition of a binding whose instances are of type T.
    /// </summary>
    public interface IBindCondition<T> : IBindCondition
    {
    }
}
