using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Account;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources;

/// <summary>
/// Whether the current account's statements are sent by e-mail, as the trading server last reported
/// the trader; recalculated whenever the account info is updated.
/// </summary>
[Export(InstanceKind.SingleInstancePerContainer, typeof(ISendStatementByEmailValueSource))]
public sealed class SendStatementByEmailValueSource : ValueSource<bool>, ISendStatementByEmailValueSource
{
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

    public SendStatementByEmailValueSource(ITradingAccountInfoRepository tradingAccountInfoRepository)
        : base(ThreadKind.Main)
    {
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _tradingAccountInfoRepository.TradingAccountInfo.Updated += Invalidate;
    }

    protected override bool CalculateValue() => _tradingAccountInfoRepository.TradingAccountInfo.SendOwnStatement;
}
