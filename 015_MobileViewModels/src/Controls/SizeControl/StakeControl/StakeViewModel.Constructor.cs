/*
 * Builds the stake variant of the size view model. The base gets the selector size => size.Stake,
 * so it reads and writes only the stake part of a size. This part adds the predefined stakes list
 * and the label. The constructor subscribes to stake constraint changes, so each instance needs
 * its Dispose to run. Errors are computed once at the end, after every field is set.
 */
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl.StakeControl;

public sealed partial class StakeViewModel
{
    /// <summary>
    /// The symbol context goes to the base together with the factories that take it, and the
    /// validator and validation adapter factory go to the base unchanged.
    /// </summary>
    public StakeViewModel(ISymbolContext symbolContext,
        Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> symbolContextSizeConstraintsObserver,
        ISizeContext sizeContext,
        IPredefinedSizesSourceFactory predefinedSizesSourceFactory,
        Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        ISymbolNameTranslatorService symbolNameTranslatorService,
        ISizeViewModelValidator sizeViewModelValidator,
        IValidationAdapterFactory validationAdapterFactory)
        : base(symbolContext,
            size => size.Stake,
            sizeContext,
            sizeViewModelValidator,
            sizeKindValueSourceFactory,
            symbolContextSizeConstraintsObserver,
            validationAdapterFactory)
    {
        // Assigned before the label field is created, because the label's lambda reads this field.
        _symbolNameTranslatorService = symbolNameTranslatorService;

        // A stake constraints change resets the size to DefaultValue. This handler is detached in
        // Dispose.
        SymbolContextSizeConstraintsObserver.StakesChanged += OnStakeConstraintsChanged;

        // The stakes source is built for this symbol context and wrapped by ToThreadSafeViewModel
        // before it is exposed as PredefinedValues.
        PredefinedValues = predefinedSizesSourceFactory
            .CreatePredefinedStakesSource(symbolContext)
            .ToThreadSafeViewModel();

        // A spread betting account trades stakes, so the label says so; otherwise the stake is
        // counted in the symbol's measurement units.
        _labelCalculatedField = CalculatedFields.CreateCalculatedField(this, nameof(Label),
            () => tradingAccountInfoRepository.TradingAccountInfo.IsFakeSpreadBetting
                ? MobileStrings.Stakes
                : _symbolNameTranslatorService.Translate(symbolContext.Value.MeasurementUnits, false));

        // Runs last so validation sees the fully built state, including the subscription, the
        // predefined values and the label field.
        RefreshErrors();
    }
}
