/*
 * Formats a strategy's fee figures as display texts and keeps bindings current. A strategy update
 * re-announces every property. A change in any of the three value sources re-announces only the
 * minimum investment text, because that is the one text they feed. Dispose removes exactly the
 * handlers the constructor added.
 */
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.ValueSources;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// The fees of a strategy on the start and restart copying screens: the minimum investment in the selected account's
/// deposit currency, the performance and management fees in percent and the commission in USD per million. The
/// texts follow the strategy and the value sources, which stay their creator's to dispose.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IStartCopyingFeesViewModel))]
public sealed class StartCopyingFeesViewModel : ViewModel, IStartCopyingFeesViewModel
{
    private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsValueSource;
    private readonly IDepositAssetNameValueSource _depositAssetNameValueSource;
    private readonly IMinInvestmentInCurrentTraderAccountCurrencyValueSource _minInvestmentValueSource;
    private readonly IStrategyProvider _strategyProvider;

    public StartCopyingFeesViewModel(IStrategyProvider strategyProvider,
                                     IMinInvestmentInCurrentTraderAccountCurrencyValueSource minInvestmentValueSource,
                                     IDepositAssetNameValueSource depositAssetNameValueSource,
                                     IDepositAssetDigitsEagerValueSource depositAssetDigitsValueSource)
    {
        _strategyProvider = strategyProvider;
        _minInvestmentValueSource = minInvestmentValueSource;
        _depositAssetNameValueSource = depositAssetNameValueSource;
        _depositAssetDigitsValueSource = depositAssetDigitsValueSource;
        // Updated may change any of the Details fields, so every text is refreshed at once.
        _strategyProvider.Updated += RaiseAllPropertiesChanged;
        _minInvestmentValueSource.Invalidated += OnMinInvestmentChanged;
        // The asset name and digits feed only MinInvestmentString, so they share its handler.
        _depositAssetNameValueSource.Invalidated += OnMinInvestmentChanged;
        _depositAssetDigitsValueSource.Invalidated += OnMinInvestmentChanged;
    }

    /// <summary>
    /// A null minimum shows the not available text. Otherwise Trim removes the trailing space left
    /// when the asset name is empty or null.
    /// </summary>
    public string MinInvestmentString =>
        _minInvestmentValueSource.Value is { } minInvestment
            ? $"{minInvestment.FormatMoneyWithPrecisionAndGroupSeparator(_depositAssetDigitsValueSource.Value)} {_depositAssetNameValueSource.Value}".Trim()
            : MobileStrings.MinInvestmentValueNotAvailable;

    /// <summary>
    /// The 0.## format drops trailing zeros: 20 gives "20%" and 12.5 gives "12.5%". Without Details
    /// the text is empty.
    /// </summary>
    public string PerformanceFeeString => _strategyProvider.Details is { } details ? $"{details.PerformanceFeePercent:0.##}%" : string.Empty;

    public string ManagementFeeString => _strategyProvider.Details is { } details ? $"{details.ManagementFeePercent:0.##}%" : string.Empty;

    /// <summary>
    /// N2 always shows two decimals with group separators in the current culture; under en-US, 1000
    /// gives "USD 1,000.00" and then the per mil text.
    /// </summary>
    public string CommissionRateString =>
        _strategyProvider.Details is { } details ? $"USD {details.CommissionRate:N2} {MobileStrings.PerMil}" : string.Empty;

    private void OnMinInvestmentChanged() => RaisePropertyChanged(nameof(MinInvestmentString));

    public override void Dispose()
    {
        // Each handler is removed before base.Dispose, so no event reaches a disposed view model.
        _strategyProvider.Updated -= RaiseAllPropertiesChanged;
        _minInvestmentValueSource.Invalidated -= OnMinInvestmentChanged;
        _depositAssetNameValueSource.Invalidated -= OnMinInvestmentChanged;
        _depositAssetDigitsValueSource.Invalidated -= OnMinInvestmentChanged;
        base.Dispose();
    }
}
