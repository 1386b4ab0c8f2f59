/*
 * Supplies a constructor argument by parameter type when normal container lookup fails.
 */
using System;

namespace SYBEVAN.DependencyInjection.Containers
{
    public interface IBindConditionProperties
    {
        object GetArgument(Type type);
    }
}
