/*
 * Input for an expected-margin calculation: a symbol, a trader Id, and stakes or volumes.
 */
namespace Mobile.Infrastructure.Margin
{
    public struct ExpectedMarginRequest
    {
        public long TraderId { get; set; }

        public long SymbolId { get; set; }

        public decimal[] Volumes { get; set; }

        public decimal[] Stakes { get; set; }
    }
}
