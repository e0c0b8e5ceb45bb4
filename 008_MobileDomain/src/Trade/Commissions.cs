/*
 * Groups broker, partner and copy-trading commission amounts and sums them in TotalCommission,
 * which is recomputed on each read. The copy constructor copies all four values. Only
 * BrokerCommission can change afterwards, so a later change to it shows up in TotalCommission.
 */
namespace Mobile.Domain.Trade;

public class Commissions
{
    public Commissions(decimal brokerCommission, decimal partnerCommission, decimal copyTradingCommission, bool? isCopyTradingCommissionInner)
    {
        BrokerCommission = brokerCommission;
        PartnerCommission = partnerCommission;
        CopyTradingCommission = copyTradingCommission;
        IsCopyTradingCommissionInner = isCopyTradingCommissionInner;
    }

    public Commissions(Commissions commissions)
        : this
        (
            commissions.BrokerCommission,
            commissions.PartnerCommission,
            commissions.CopyTradingCommission,
            commissions.IsCopyTradingCommissionInner
        )
    {
    }

    public decimal BrokerCommission { get; set; }

    public decimal PartnerCommission { get; }

    public decimal CopyTradingCommission { get; }

    public bool? IsCopyTradingCommissionInner { get; }

    public decimal TotalCommission => BrokerCommission + PartnerCommission + CopyTradingCommission;
}
