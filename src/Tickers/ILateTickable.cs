/*
 * An IBaseTicker that exposes a LateTick hook for the shared ticker.
 */
namespace SYBEVAN.Tickers
{
    public interface ILateTickable : IBaseTicker
    {
        void LateTick();
    }
}
