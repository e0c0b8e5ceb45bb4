namespace Mobile.Domain.Symbols.TradingSessions
{
    /// <summary>
    /// A weekly trading interval, in seconds from the start of the week (Sunday 00:00) in the
    /// symbol's schedule time zone. The end is exclusive.
    /// </summary>
    public class SymbolTradingInterval : ISymbolTradingInterval
    {
        public SymbolTradingInterval(int startSecond, int endSecond)
        {
            StartSecond = startSecond;
            EndSecond = endSecond;
        }

        public int StartSecond { get; }

        public int EndSecond { get; }

        public override string ToString() => $"{StartSecond}-{EndSecond}";
    }
}
