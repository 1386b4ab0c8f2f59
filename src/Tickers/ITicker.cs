/*
 * Holds IBaseTicker objects; Container adds injected ones and removes them on Dispose.
 */
using System;

namespace SYBEVAN.Tickers
{
    public interface ITicker : IDisposable
    {
        void Add(IBaseTicker tickable);
        void Remove(IBaseTicker tickable);
    }
}
