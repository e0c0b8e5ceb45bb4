/*
 * Decides whether a modified guaranteed stop loss may move to a worse price, based on account
 * settings. It raises Invalidated whenever the account info updates so that callers can re-run the
 * check. Dispose removes the subscription made in the constructor.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections;

[Export(InstanceKind.PerDependency, typeof(IModifyPositionWorseGslValidator))]
public class ModifyPositionWorseGslValidator : IModifyPositionWorseGslValidator
{
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public ModifyPositionWorseGslValidator(ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;

        _tradingAccountInfoRepository.TradingAccountInfo.Updated += Invalidate;
    }

    public bool IsValid(TradeSide tradeSide,
                        decimal? originalStopLoss,
                        bool isGuaranteedStopLoss,
                        decimal? modifiedStopLosPrice)
    {
        var isWorseGslRestrictionEnabled = isGuaranteedStopLoss
                                        && originalStopLoss != null
                                        && _tradingAccountInfoRepository.TradingAccountInfo.AllowWorseGsl == false
                                        && _tradingAccountInfoRepository.TradingAccountInfo.LimitedRiskMarginCalculationStrategy == LimitedRiskMarginCalculationStrategy.ByWorstCase;

        // Any condition left unmet, such as a stop that is not guaranteed or a missing original
        // stop, makes every modified price valid.
        if (!isWorseGslRestrictionEnabled)
            return true;

        // When the restriction is active, a buy's new stop must be at or above the original and a
        // sell's at or below it. For example, for a buy with original 1.1000, 1.1005 passes and
        // 1.0995 fails. A null modified price makes the lifted comparison false, so it fails.
        return tradeSide switch
               {
                   TradeSide.Buy => modifiedStopLosPrice >= originalStopLoss,
                   _ => modifiedStopLosPrice <= originalStopLoss
               };
    }

    public event Action Invalidated;

    private void Invalidate()
    {
        Invalidated.Raise();
    }

    public void Dispose()
    {
        _tradingAccountInfoRepository.TradingAccountInfo.Updated -= Invalidate;
    }
}
