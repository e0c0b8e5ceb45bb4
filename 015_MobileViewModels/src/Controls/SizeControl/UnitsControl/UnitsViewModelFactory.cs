/*
 * Creates UnitsViewModel instances and is exported as a single instance per owner. It holds the
 * preset source factory, the size-kind and constraints-observer factories, the shared validator,
 * the quick trade service and the validation adapter factory. On each creation it logs the symbol
 * name and units step, then passes its dependencies with the caller's contexts into a new
 * UnitsViewModel.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Validation;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.ViewModels.Controls.SizeControl.UnitsControl;

[Export(InstanceKind.SingleInstancePerOwner, typeof(IUnitsViewModelFactory))]
public class UnitsViewModelFactory : IUnitsViewModelFactory
{
    /// <summary>
    /// Static, so every factory instance writes through one logger.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("UnitsViewModelFactory");
    private readonly IPredefinedSizesSourceFactory _predefinedSizesSourceFactory;
    /// <summary>
    /// Passed to each UnitsViewModel, where it decides whether the label shows the measurement
    /// units.
    /// </summary>
    private readonly IQuickTradeService _quickTradeService;
    private readonly Func<ISymbolContext, IUISizeKindValueSource> _sizeKindValueSourceFactory;
    private readonly ISizeViewModelValidator _sizeViewModelValidator;
    /// <summary>
    /// Each view model calls this Func with its own symbol context to get an observer bound to that
    /// context.
    /// </summary>
    private readonly Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> _symbolContextSizeConstraintsObserverFactory;
    private readonly IValidationAdapterFactory _validationAdapterFactory;

    public UnitsViewModelFactory(IPredefinedSizesSourceFactory predefinedSizesSourceFactory,
        Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> symbolContextSizeConstraintsObserverFactory,
        ISizeViewModelValidator sizeViewModelValidator,
        IQuickTradeService quickTradeService,
        IValidationAdapterFactory validationAdapterFactory)
    {
        _predefinedSizesSourceFactory = predefinedSizesSourceFactory;
        _sizeKindValueSourceFactory = sizeKindValueSourceFactory;
        _symbolContextSizeConstraintsObserverFactory = symbolContextSizeConstraintsObserverFactory;
        _sizeViewModelValidator = sizeViewModelValidator;
        _quickTradeService = quickTradeService;
        _validationAdapterFactory = validationAdapterFactory;
    }

    public IUnitsViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext)
    {
        // Reads symbolContext.Value before construction, so the context must already hold a symbol
        // with units constraints when Create is called.
        _logger.Info("Creating UnitsViewModel for symbol {0} with step: {1}", symbolContext.Value.Name, symbolContext.Value.UnitsConstraints.Step);
        return new UnitsViewModel(symbolContext,
            _symbolContextSizeConstraintsObserverFactory, sizeContext, _predefinedSizesSourceFactory,
            _sizeKindValueSourceFactory, _sizeViewModelValidator, _quickTradeService, _validationAdapterFactory);
    }
}
