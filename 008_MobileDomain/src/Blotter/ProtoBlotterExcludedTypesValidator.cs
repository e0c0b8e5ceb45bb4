/*
 * Expands a requested set of blotter item types so that two groups of copy-trading types work as
 * all-or-nothing. Asking for any member of a group pulls in the whole group, while other types
 * pass through once each. Through wasInvalid, the caller learns whether the expanded set differs
 * in size from what it sent.
 */
using Core.Container;
using Core.Protobuf.Blotter;

namespace Mobile.Domain.Blotter;

[Export(typeof(IProtoBlotterExcludedTypesValidator))]
public class ProtoBlotterExcludedTypesValidator : IProtoBlotterExcludedTypesValidator
{
    /// <summary>
    /// Asking for any one of these seven investor-side types brings in all seven.
    /// </summary>
    private readonly HashSet<ProtoBlotterItemType> _copyInvestorGroup = new()
    {
        ProtoBlotterItemType.IproFollowAcceptedByCopiedTrader,
        ProtoBlotterItemType.IproFollowRejectedByCopiedTrader,
        ProtoBlotterItemType.IproFollowTerminated,
        ProtoBlotterItemType.IproFollowFinished,
        ProtoBlotterItemType.IproInvestmentEarlyClosed,
        ProtoBlotterItemType.IproCopiedTradeEarlyStopped,
        ProtoBlotterItemType.BillingPaymentProceeded,
    };

    /// <summary>
    /// This is the provider-side counterpart: asking for any one of these eleven brings in all
    /// eleven.
    /// </summary>
    private readonly HashSet<ProtoBlotterItemType> _copyProviderGroup = new()
    {
        ProtoBlotterItemType.IproPerformanceFee,
        ProtoBlotterItemType.IproAntiRatchetFee,
        ProtoBlotterItemType.IproRollingFixedFee,
        ProtoBlotterItemType.IproSharpeRatioGate,
        ProtoBlotterItemType.IproDiFeeV2,
        ProtoBlotterItemType.IproDiFreeOfFee,
        ProtoBlotterItemType.IproWatermarkZeroed,
        ProtoBlotterItemType.IproWatermarkHistoryReset,
        ProtoBlotterItemType.IproCappedCopierBudgetReached,
        ProtoBlotterItemType.IproFollowWillBeTerminated,
        ProtoBlotterItemType.BillingPaymentRequired,
    };

    public IEnumerable<ProtoBlotterItemType> CreateValidList(
        IEnumerable<ProtoBlotterItemType> protoBlotterItemTypes, out bool wasInvalid)
    {
        wasInvalid = false;
        // The input is materialized once, so it is enumerated a single time and its count can be
        // compared at the end.
        var list = protoBlotterItemTypes.ToList();
        var result = new HashSet<ProtoBlotterItemType>();

        foreach (var itemType in list)
        {
            if (_copyInvestorGroup.Contains(itemType))
            {
                result.UnionWith(_copyInvestorGroup);
            }
            else if (_copyProviderGroup.Contains(itemType))
            {
                result.UnionWith(_copyProviderGroup);
            }
            else
            {
                result.Add(itemType);
            }
        }

        // Only sizes are compared. [IproFollowTerminated] expands to 7 entries and is flagged, and
        // so is a duplicated input such as [IproPerformanceFee, IproPerformanceFee], which
        // collapses to 1.
        if (result.Count != list.Count)
        {
            wasInvalid = true;
        }

        return result;
    }
}
