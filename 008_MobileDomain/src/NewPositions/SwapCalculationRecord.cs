/*
 * Mutable record of charged and current swap amounts at a point in time, with an optional deposit
 * currency.
 */
namespace Mobile.Domain.NewPositions
{
    public class SwapCalculationRecord : ISwapCalculationRecord
    {
        public decimal ChargedSwap { get; set; }
        public decimal CurrentSwap { get; set; }
        public DateTime DateTime { get; set; }
        public string? DepositCurrency { get; set; }
    }
}
