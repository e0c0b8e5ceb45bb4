/*
 * Offers three profit totals, computed when called: gross, net, and net without closing
 * commissions. A no-argument Changed event prompts a fresh read.
 */
using System;

namespace Mobile.Domain.Trading.Positions
{
    public interface IPositionProfitMonitor
    {
        decimal GetTotalGrossProfit();
        decimal GetTotalNetProfit();
        decimal GetTotalNetProfitWithoutClosingCommissions();
        event Action Changed;
    }
}
