using System;

namespace SYBEVAN.DependencyInjection
{
    /// <summary>
    /// Marks a property the container sets when it creates or injects the object; a property it
    /// cannot resolve throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class InjectAttribute : Attribute
    {
    }
}
