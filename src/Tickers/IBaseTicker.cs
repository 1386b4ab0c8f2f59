namespace SYBEVAN.Tickers
{
    /// <summary>
    /// Any object the shared ticker can hold; the interfaces that extend it say what it is called
    /// for.
    /// </summary>
    public interface IBaseTicker
    {
    }
}
