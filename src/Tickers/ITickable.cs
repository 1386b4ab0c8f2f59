/*
 * An IBaseTicker with a Tick hook; the container registers these automatically.
 */
namespace SYBEVAN.Tickers
{
    public interface ITickable : IBaseTicker
    {
        void Tick();
    }
}
