/*
 * Creates StakeViewModel instances and is exported as a single instance per owner. It holds the
 * preset source factory, the size-kind and constraints-observer factories, the trading account
 * repository, the symbol name translator, the shared validator and the validation adapter factory.
 * It passes all of them unchanged, with the caller's size and symbol contexts, into every new
 * StakeViewModel.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.SizeControl.StakeControl;

[Export(InstanceKind.SingleInstancePerOwner, typeof(IStakeViewModelFactory))]
public class StakeViewModelFactory : IStakeViewModelFactory
{
    /// <summary>
    /// Passed to each StakeViewModel, which can use it to get its own stake presets source for its
    /// symbol context.
    /// </summary>
    private readonly IPredefinedSizesSourceFactory _predefinedSizesSourceFactory;
    private readonly Func<ISymbolContext, IUISizeKindValueSource> _sizeKindValueSourceFactory;
    private readonly ISizeViewModelValidator _sizeViewModelValidator;
    /// <summary>
    /// A Func is kept rather than an observer because each view model needs an observer bound to
    /// its own symbol context.
    /// </summary>
    private readonly Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> _symbolContextSizeConstraintsObserverFactory;
    private readonly ISymbolNameTranslatorService _symbolNameTranslatorService;
    /// <summary>
    /// Held only to be passed through; the factory itself never reads account info.
    /// </summary>
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly IValidationAdapterFactory _validationAdapterFactory;

    public StakeViewModelFactory(IPredefinedSizesSourceFactory predefinedSizesSourceFactory,
        Func<ISymbolContext, IUISizeKindValueSource> sizeKindValueSourceFactory,
        Func<ISymbolContext, ISymbolContextSizeConstraintsObserver> symbolContextSizeConstraintsObserverFactory,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        ISymbolNameTranslatorService symbolNameTranslatorService,
        ISizeViewModelValidator sizeViewModelValidator,
        IValidationAdapterFactory validationAdapterFactory)
    {
        _predefinedSizesSourceFactory = predefinedSizesSourceFactory;
        _sizeKindValueSourceFactory = sizeKindValueSourceFactory;
        _symbolContextSizeConstraintsObserverFactory = symbolContextSizeConstraintsObserverFactory;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _symbolNameTranslatorService = symbolNameTranslatorService;
        _sizeViewModelValidator = sizeViewModelValidator;
        _validationAdapterFactory = validationAdapterFactory;
    }

    /// <summary>
    /// Each call returns a new view model with its own per-symbol sources, and the factory keeps no
    /// reference to it.
    /// </summary>
    public IStakeViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext)
    {
        return new StakeViewModel(symbolContext,
            _symbolContextSizeConstraintsObserverFactory, sizeContext,
            _predefinedSizesSourceFactory, _sizeKindValueSourceFactory,
            _tradingAccountInfoRepository, _symbolNameTranslatorService,
            _sizeViewModelValidator, _validationAdapterFactory);
    }
}
