/*
 * Declares signal contracts that carry zero to four typed arguments. Each one pairs an Action
 * event that listeners subscribe to with a Fire method. The parameters of Fire match the event's
 * arguments one for one in type and order, so the generic arity of each interface fixes both.
 */
using System;

namespace SYBEVAN.DependencyInjection.Signals
{
    // No param signal
    public interface ISignal
    {
        event Action Event;
        void Fire();
    }

    //1-param signal
    public interface ISignal<TParam>
    {
        event Action<TParam> Event;
        void Fire(TParam param);
    }

    //2-param signal
    public interface ISignal<TParam1, TParam2>
    {
        event Action<TParam1, TParam2> Event;
        void Fire(TParam1 param1, TParam2 param2);
    }

    //3-param signal
    public interface ISignal<TParam1, TParam2, TParam3>
    {
        event Action<TParam1, TParam2, TParam3> Event;
        void Fire(TParam1 param1, TParam2 param2, TParam3 param3);
    }

    //4-param signal
    public interface ISignal<TParam1, TParam2, TParam3, TParam4>
    {
        event Action<TParam1, TParam2, TParam3, TParam4> Event;
        void Fire(TParam1 param1, TParam2 param2, TParam3 param3, TParam4 param4);
    }
}
