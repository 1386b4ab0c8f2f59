namespace SYBEVAN.DependencyInjection.Providers
{
    /// <summary>
    /// Built like <see cref="DefaultProvider{T}"/>, but never cached: each request gets a new T.
    /// </summary>
    public sealed class TransientProvider<T> : DefaultProvider<T>
    {
        public override ProviderType Type
        {
            get { return ProviderType.Transient; }
        }
    }
}
