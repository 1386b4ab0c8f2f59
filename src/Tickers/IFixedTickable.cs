/*
 * An IBaseTicker that exposes a FixedTick hook for the shared ticker.
 */
namespace SYBEVAN.Tickers
{
    public interface IFixedTickable : IBaseTicker
    {
        void FixedTick();
    }
}
