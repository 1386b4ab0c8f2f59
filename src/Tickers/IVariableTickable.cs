/*
 * An IBaseTicker with a VariableTick hook and a ConditionalRate flag.
 */
namespace SYBEVAN.Tickers
{
    public interface IVariableTickable : IBaseTicker
    {
        bool ConditionalRate { get; }

        void VariableTick();
    }
}
