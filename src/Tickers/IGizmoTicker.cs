/*
 * An IBaseTicker that exposes an OnDrawGizmos hook for gizmo drawing.
 */
namespace SYBEVAN.Tickers
{
    public interface IGizmoTicker : IBaseTicker
    {
          void OnDrawGizmos();
    }
}
