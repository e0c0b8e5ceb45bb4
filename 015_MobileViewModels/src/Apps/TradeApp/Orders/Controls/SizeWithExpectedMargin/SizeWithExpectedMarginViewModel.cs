/*
 * Pairs an order's size editor with a text showing the margin the order would need on its current
 * side. The size editor is built from the size and symbol contexts and added as a validation
 * child, so its validation propagates to this view model. The margin comes from a value source
 * over the symbol, stop loss and size contexts. The formatted text is a calculated field,
 * refreshed when that source invalidates, the side changes or the deposit asset's readiness
 * changes. Dispose unhooks these three events, then disposes the source, the field and the size
 * editor.
 */
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Context;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Controls.SizeWithExpectedMargin;

/// <summary>
/// The size editor of a new order (validated as this view model's child) with the margin the order would need on its
/// side, in the deposit asset, recalculated as symbol, size, stop loss, side or account change.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ISizeWithExpectedMarginViewModel))]
public sealed class SizeWithExpectedMarginViewModel : ViewModelWithPropagatedValidation, ISizeWithExpectedMarginViewModel
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IContext<TradeSide> _tradeSideContext;
    private readonly IValueSourcePerDependency<ExpectedMargin?> _expectedMarginValueSource;
    private readonly ICalculatedField<string> _expectedMarginField;

    public SizeWithExpectedMarginViewModel(ISymbolContext symbolContext,
        ISizeContext sizeContext,
        IContext<TradeSide> tradeSideContext,
        IStopLossContext stopLossContext,
        ISizeViewModelFactory sizeViewModelFactory,
        IExpectedMarginInDepositAssetValueSourceFactory expectedMarginValueSourceFactory,
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter,
        IValidationAdapterFactory validationAdapterFactory)
        : base(validationAdapterFactory)
    {
        _tradeSideContext = tradeSideContext;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;

        SizeViewModel = sizeViewModelFactory.Create(sizeContext, symbolContext);
        AddChildrenForValidation(SizeViewModel);

        _expectedMarginValueSource = expectedMarginValueSourceFactory.Create(symbolContext, stopLossContext, sizeContext);
        _expectedMarginField = CalculatedFields.CreateCalculatedField(this, nameof(ExpectedMargin), FormatExpectedMargin);

        _expectedMarginValueSource.Invalidated += RefreshExpectedMargin;
        _tradeSideContext.ValueChanged += RefreshExpectedMargin;
        _depositAssetProvider.IsReadyChanged += RefreshExpectedMargin;
    }

    public ISizeViewModel SizeViewModel { get; }

    public string ExpectedMargin => _expectedMarginField.Value;

    private string FormatExpectedMargin()
    {
        // The text is empty while the deposit asset is not ready or not known, or while no margin
        // value is available.
        if (!_depositAssetProvider.IsReady || _depositAssetProvider.DepositAsset is not { } depositAsset
            || _expectedMarginValueSource.Value is not { } expectedMargin)
        {
            return string.Empty;
        }

        // Example: with side Buy, the buy margin is formatted with the deposit asset's display
        // name into the buy margin string; any other side uses the sell margin and the sell
        // string.
        var isBuy = _tradeSideContext.Value == TradeSide.Buy;
        var margin = _moneyFormatter.Format(isBuy ? expectedMargin.BuyMargin : expectedMargin.SellMargin, true, depositAsset.Info.DisplayName);
        return string.Format(isBuy ? MobileStrings.BuyMargin_0 : MobileStrings.SellMargin_0, margin);
    }

    private void RefreshExpectedMargin() => _expectedMarginField.Refresh();

    public override void Dispose()
    {
        _expectedMarginValueSource.Invalidated -= RefreshExpectedMargin;
        _tradeSideContext.ValueChanged -= RefreshExpectedMargin;
        _depositAssetProvider.IsReadyChanged -= RefreshExpectedMargin;
        // This view model created the source, so it disposes it here along with the field and the
        // size editor.
        _expectedMarginValueSource.Dispose();
        _expectedMarginField.Dispose();
        SizeViewModel.Dispose();
        base.Dispose();
    }
}
