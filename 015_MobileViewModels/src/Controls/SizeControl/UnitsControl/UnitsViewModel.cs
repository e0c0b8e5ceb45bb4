/*
 * Units-specific view model on top of AbstractSizeViewModel. It shows a size as its Volume, reads
 * units constraints and builds sizes from volume and the symbol's lot size. It supplies its
 * presets from a units source wrapped for thread-safe view use, and shows the symbol's measurement
 * units as its label only while quick trade is enabled. A change in units constraints resets the
 * size to the default, and a symbol change refreshes the label.
 */
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl.UnitsControl;

public sealed class UnitsViewModel : AbstractSizeViewModel, IUnitsViewModel
{
    private readonly ICalculatedField<string> _labelField;

    public UnitsViewModel(ISymbolContext symbolContext,
        Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> symbolContextSizeConstraintsObserver,
        ISizeContext sizeContext,
        IPredefinedSizesSourceFactory predefinedSizesSourceFactory,
        Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        ISizeViewModelValidator sizeViewModelValidator,
        IQuickTradeService quickTradeService,
        IValidationAdapterFactory validationAdapterFactory)
        : base(symbolContext,
            size => size.Volume,
            sizeContext,
            sizeViewModelValidator,
            sizeKindValueSourceFactory,
            symbolContextSizeConstraintsObserver,
            validationAdapterFactory)
    {
        // Attached after the base constructor has set up the observer and detached again in
        // Dispose.
        SymbolContextSizeConstraintsObserver.UnitsChanged += OnUnitsConstraintsChanged;

        // The units source is built for this symbol context, and the wrapper lets the view read
        // values the source computes on heavy-calculation threads.
        PredefinedValues = predefinedSizesSourceFactory
            .CreatePredefinedUnitsSource(symbolContext)
            .ToThreadSafeViewModel();

        // The label is computed on demand and raises change notifications under the Label name; it
        // is empty whenever quick trade is off.
        _labelField = CalculatedFields.CreateCalculatedField(this, nameof(Label),
            () => quickTradeService.IsQuickTradeEnabled
                ? symbolContext.Value.MeasurementUnits
                : string.Empty);

        // Runs after PredefinedValues and the label exist, so the initial validation errors
        // reflect a fully built view model.
        RefreshErrors();
    }

    public override string Label => _labelField.Value;

    private void OnUnitsConstraintsChanged()
    {
        Size = CreateNewSize(DefaultValue, SymbolContext.Value);
    }

    protected override UISizeKind GetUISizeKind()
    {
        return UISizeKind.Units;
    }

    protected override ISizeConstraints GetConstraints(ISymbol symbolModel)
    {
        return symbolModel.UnitsConstraints;
    }

    /// <summary>
    /// Unlike stakes, the resulting Size depends on the symbol: the same volume gives different
    /// sizes for different lot sizes.
    /// </summary>
    protected override Size CreateNewSize(decimal newValue, ISymbol symbolModel)
    {
        return Size.FromVolume(newValue, symbolModel.LotSize);
    }

    /// <summary>
    /// The label reads symbolContext.Value, so it has to be refreshed explicitly when the symbol
    /// changes.
    /// </summary>
    protected override void OnSymbolChanged()
    {
        base.OnSymbolChanged();
        _labelField.Refresh();
    }

    public override void Dispose()
    {
        SymbolContextSizeConstraintsObserver.UnitsChanged -= OnUnitsConstraintsChanged;
        base.Dispose();
    }
}
