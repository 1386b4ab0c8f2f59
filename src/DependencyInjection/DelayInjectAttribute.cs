using System;

namespace SYBEVAN.DependencyInjection
{
    /// <summary>
    /// Marks a property the container sets on DelayInject; a property it cannot resolve is left
    /// unset.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DelayInjectAttribute : Attribute
    {
    }
}
