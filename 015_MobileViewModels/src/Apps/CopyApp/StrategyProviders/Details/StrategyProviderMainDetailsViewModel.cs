/*
 * Text forms of one strategy provider's name, nickname, all-time ROI, balance, investor funds,
 * fees, minimum investment and account kind. Each property reads the provider's current Details on
 * every get, and all except Name are null while Details is null. A provider Updated event raises
 * change notifications for every property at once.
 */
using System;
using System.Globalization;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

/// <summary>
/// The provider's figures as text; they follow the provider's updates.
/// </summary>
[Export(InstanceKind.Transient, typeof(IStrategyProviderMainDetailsViewModel))]
public sealed class StrategyProviderMainDetailsViewModel : ViewModel, IStrategyProviderMainDetailsViewModel
{
    private readonly IStrategyProvider _strategyProvider;

    public StrategyProviderMainDetailsViewModel(IStrategyProvider strategyProvider)
    {
        _strategyProvider = strategyProvider;
        _strategyProvider.Updated += OnUpdated;
    }

    private IStrategyProviderDetails Details => _strategyProvider.Details;

    public string Name => _strategyProvider.Name;

    public string ProviderName => Details?.UserNickname;

    /// <summary>
    /// Signed with at most two decimals: 5.5 gives "+5.5%", -3 gives "-3%", zero gives "0%".
    /// </summary>
    public string AllTimeRoi => Details == null ? null : $"{Details.ProviderAllTimeTwroi.ToString("+0.##;-0.##;0", CultureInfo.CurrentCulture)}%";

    public string Balance => Money(Details?.Balance);

    /// <summary>
    /// Grouped with two decimals in the current culture: 1234.5 gives "1,234.50 USD" under en-US.
    /// </summary>
    public string InvestorFunds => Details == null ? null : $"{Details.MirroringFundsInUsd.ToString("N2", CultureInfo.CurrentCulture)} USD";

    /// <summary>
    /// Order is performance fee, management fee, commission rate: 20, 2 and 0.5 give "20% / 2% /
    /// 0.5". The interpolated parts also use the current culture.
    /// </summary>
    public string Fees => Details == null ? null
        : $"{Details.PerformanceFeePercent:0.##}% / {Details.ManagementFeePercent:0.##}% / {Details.CommissionRate.ToString("0.##", CultureInfo.CurrentCulture)}";

    public string MinInvestment => Money(Details?.MinInvestment);

    public string AccountKind => Details == null ? null : Details.IsLive ? MobileStrings.Live : MobileStrings.Demo;

    /// <summary>
    /// The decimal count comes from the deposit currency: with 2 digits, 1500 gives "1,500.00"
    /// followed by the currency. Reading Details here holds because callers pass a non-null amount
    /// only when Details exists.
    /// </summary>
    private string Money(decimal? amount) =>
        amount is { } value ? $"{value.ToString("N" + Details.DepositCurrencyDigits, CultureInfo.CurrentCulture)} {Details.DepositCurrency}" : null;

    private void OnUpdated() => RaiseAllPropertiesChanged();

    public override void Dispose()
    {
        _strategyProvider.Updated -= OnUpdated;
        base.Dispose();
    }
}
