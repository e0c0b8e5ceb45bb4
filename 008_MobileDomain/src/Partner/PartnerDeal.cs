/*
 * Holds one deal's execution data and the partner income parts it produced. Total is computed
 * once, at construction, as the sum of those parts.
 */
namespace Mobile.Domain.Partner
{
    public class PartnerDeal
    {
        public long DealId { get; }
        public DateTime ExecutionTime { get; }
        public decimal FilledVolume { get; }
        public bool WasCredited { get; }
        public decimal ClientPaidCommission { get; }
        public decimal BrokerPaidCommission { get; }
        public decimal Rebate { get; }
        public long Login { get; }
        public decimal MarkupRevenue { get; }
        public string SymbolName { get; }
        public decimal Total { get; }

        public PartnerDeal(long login,
                           long dealId,
                           string symbolName,
                           DateTime executionTime,
                           decimal filledVolume,
                           bool wasCredited,
                           decimal clientPaidCommission,
                           decimal brokerPaidCommission,
                           decimal markupRevenue,
                           decimal rebate)
        {
            Rebate = rebate;
            Login = login;
            MarkupRevenue = markupRevenue;
            BrokerPaidCommission = brokerPaidCommission;
            ClientPaidCommission = clientPaidCommission;
            WasCredited = wasCredited;
            FilledVolume = filledVolume;
            ExecutionTime = executionTime;
            SymbolName = symbolName;
            DealId = dealId;
            // Total adds the markup revenue, both commissions and the rebate: markup 1.5, broker
            // commission 2, client commission 3 and rebate 0.5 give 7. FilledVolume and
            // WasCredited do not enter the sum, and since every property is read-only, Total is
            // never recomputed.
            Total = markupRevenue + brokerPaidCommission + clientPaidCommission + rebate;
        }
    }
}
