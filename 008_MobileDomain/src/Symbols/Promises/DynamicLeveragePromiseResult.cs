using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Promises
{
    /// <summary>
    /// Leverage of a symbol: the fixed leverage, or the dynamic leverage tiers when the symbol
    /// has them.
    /// </summary>
    public class DynamicLeveragePromiseResult : PromiseResult
    {
        public DynamicLeveragePromiseResult(bool succeed, decimal leverage, IDynamicLeverage dynamicLeverage)
            : base(succeed)
        {
            Leverage = leverage;
            DynamicLeverage = dynamicLeverage;
        }

        public decimal Leverage { get; }

        public IDynamicLeverage DynamicLeverage { get; }

        public bool IsDynamicLeverageSupported => DynamicLeverage != null;

        public static DynamicLeveragePromiseResult CreateFailed()
        {
            return new DynamicLeveragePromiseResult(false, 0, null);
        }
    }
}
