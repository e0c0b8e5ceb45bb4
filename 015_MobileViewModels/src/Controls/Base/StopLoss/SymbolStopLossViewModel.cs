/*
 * Extends the protection editor with the stop-loss state, the guaranteed-stop-loss permission and
 * the order trigger method. Guaranteed, trailing and trigger method are held in thread-safe fields
 * seeded from the stop loss context. A change to a field is written to the context by the field's
 * callback, and a context event sets the field again, so the two stay in step. Whether the trigger
 * side can be edited is a calculated field, refreshed when the trading account info updates.
 * Disposal removes handlers first, then fields and value sources, then the base, then the
 * validator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;
using Mobile.ViewModels.Apps.TradeApp.Orders.Protections;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Profit;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Controls.Base.StopLoss;

/// <summary>
/// Stop-loss editor of a new order on one symbol. On top of the protection editor it keeps the
/// guaranteed, trailing and trigger-method choices, mirrored both ways with the stop loss context
/// so every control bound to that context sees the same values. It owns and disposes its
/// validator.
/// </summary>
public class SymbolStopLossViewModel : SymbolProtectionViewModel, ISymbolStopLossViewModel
{
    /// <summary>
    /// Held with its stop-loss type so Dispose can reach it; the base only sees it as an
    /// IAbstractValidator.
    /// </summary>
    private readonly ISymbolStopLossViewModelValidator _validator;
    private readonly IStopLossPipsDefaultValueService _stopLossPipsDefaultValueService;
    private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
    private readonly IStopLossContext _stopLossContext;
    private readonly IIsGuaranteedStopLossAllowedValueSource _isGuaranteedStopLossAllowedValueSource;
    /// <summary>
    /// The fixed list of every trigger-method option, built once by the factory; the picker shows
    /// it, and context values are matched against it.
    /// </summary>
    private readonly IListOptionViewModelWithValue<OrderTriggerMethod>[] _allOrderTriggerMethodViewModels;
    private readonly IThreadSafeField<IListOptionViewModelWithValue<OrderTriggerMethod>> _selectedTriggerMethodField;
    /// <summary>
    /// Has no change callback and no context event, so nothing in this class keeps it in step with
    /// the stop loss context.
    /// </summary>
    private readonly IThreadSafeField<OrderTriggerMethod?> _entryPriceTriggerMethodField;
    private readonly IThreadSafeField<bool> _isTrailingStopLossField;
    private readonly IThreadSafeField<bool> _isGuaranteedStopLossField;
    /// <summary>
    /// Its value depends on the trading account info, not on the stop loss context.
    /// </summary>
    private readonly ICalculatedField<bool> _isOrderTriggerMethodEnabledField;

    public SymbolStopLossViewModel(
        IContext<TradeSide> tradeSideContext,
        ISymbolStopLossViewModelValidator validator,
        IEntryPriceValueSource entryPriceValueSource,
        ISymbolContext symbolContext,
        Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
        ISizeContext sizeContext,
        IProfitValuesFactory profitValuesFactory,
        IStopLossPipsDefaultValueService stopLossPipsDefaultValueService,
        ITradingAccountInfoRepository tradingAccountInfoRepository,
        IEstimatedPriceValueSourceFactory estimatedPriceValueSourceFactory,
        ISymbolContextStopLossStateValueSourceFactory symbolContextStopLossStateValueSourceFactory,
        IGuaranteedStopLossStateValueSourceFactory guaranteedStopLossStateValueSourceFactory,
        IStopLossContext stopLossContext,
        IMobileIsGuaranteedStopLossAllowedValueSourceFactory mobileIsGuaranteedStopLossAllowedValueSourceFactory,
        IPickerNavigationCommandFactory pickerNavigationCommandFactory,
        IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
        IValidationAdapterFactory validationAdapterFactory)
        : base(tradeSideContext,
               validator,
               entryPriceValueSource,
               symbolContext,
               digitsInfoValueSourceFactory,
               sizeContext,
               profitValuesFactory,
               estimatedPriceValueSourceFactory,
               stopLossContext,
               validationAdapterFactory)
    {
        _validator = validator;
        _stopLossPipsDefaultValueService = stopLossPipsDefaultValueService;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;
        _stopLossContext = stopLossContext;

        // The allowed source is created first because the guaranteed state source is built from
        // it.
        _isGuaranteedStopLossAllowedValueSource = mobileIsGuaranteedStopLossAllowedValueSourceFactory.Create(symbolContext);

        StopLossStateValueSource = symbolContextStopLossStateValueSourceFactory.Create(symbolContext);
        GuaranteedStopLossStateValueSource = guaranteedStopLossStateValueSourceFactory.Create(_isGuaranteedStopLossAllowedValueSource);
        // The thread-safe wrappers let the view bind to both state sources.
        StopLossStateViewModel = StopLossStateValueSource.ToThreadSafeViewModel();
        GuaranteedStopLossStateViewModel = GuaranteedStopLossStateValueSource.ToThreadSafeViewModel();

        // Must exist before the trigger method field: the selection is looked up in this array.
        _allOrderTriggerMethodViewModels = orderTriggerMethodViewModelsFactory.CreateAll();

        // The editor starts from what the context holds, so a restored order form shows the
        // choices the user left behind.
        _selectedTriggerMethodField = ThreadSafeFields.CreateMutable(this, GetTriggerMethodViewModelFromContext(), OnTriggerMethodChanged);
        _entryPriceTriggerMethodField = ThreadSafeFields.CreateMutable<OrderTriggerMethod?>(this);
        // Seeded from the context so that field and context start out equal; the callbacks then
        // push later edits of the field back to the context.
        _isTrailingStopLossField = ThreadSafeFields.CreateMutable(this, _stopLossContext.IsTrailing, OnIsTrailingChanged);
        _isGuaranteedStopLossField = ThreadSafeFields.CreateMutable(this, _stopLossContext.IsGuaranteed, OnIsGuaranteedChanged);

        // The trigger side can be changed only on accounts without limited risk.
        _isOrderTriggerMethodEnabledField = CalculatedFields.CreateCalculatedField(this,
            nameof(IsOrderTriggerMethodEnabled),
            () => !_tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk);

        // The picker result is assigned to SelectedTriggerMethod, so choosing an option also
        // updates the stop loss context through the field's callback.
        SelectTriggerMethodCommand = pickerNavigationCommandFactory
            .Create<IListOptionViewModelWithValue<OrderTriggerMethod>>(
                result => SelectedTriggerMethod = result,
                () => LocalizedStrings.MobileStrings.TriggerSide,
                () => TriggerMethods,
                () => SelectedTriggerMethod,
                null,
                false);

        // Subscriptions come last, after every field they touch has been created.
        _tradingAccountInfoRepository.TradingAccountInfo.Updated += OnTraderUpdated;
        _stopLossContext.IsGuaranteedChanged += UpdateIsGuaranteedFromContext;
        _stopLossContext.IsTrailingChanged += UpdateIsTrailingFromContext;
        _stopLossContext.TriggerMethodChanged += UpdateTriggerMethodFromContext;
    }

    /// <summary>
    /// Whether the instrument allows a stop loss now (enabled, disabled, ...).
    /// </summary>
    protected ISymbolContextStopLossStateValueSource StopLossStateValueSource { get; }

    /// <summary>
    /// Whether a guaranteed stop loss can be chosen for the instrument.
    /// </summary>
    protected IGuaranteedStopLossStateValueSource GuaranteedStopLossStateValueSource { get; }

    /// <summary>
    /// Reads the symbol context on each access rather than a stored copy.
    /// </summary>
    public ISymbol Symbol => SymbolContext.Value;

    /// <summary>
    /// Looked up on each read from the stop-loss default service for the current symbol; the base
    /// raises a change when the symbol changes.
    /// </summary>
    public override decimal PipsDefaultValue => _stopLossPipsDefaultValueService.GetDefaultValue(SymbolContext);

    public IThreadSafeValueSourceViewModel<StopLossState> StopLossStateViewModel { get; }

    public IThreadSafeValueSourceViewModel<GuaranteedStopLossState> GuaranteedStopLossStateViewModel { get; }

    /// <summary>
    /// Set from outside; this class never reads it itself.
    /// </summary>
    public OrderTriggerMethod? EntryPriceTriggerMethod
    {
        get => _entryPriceTriggerMethodField.Get();
        set => _entryPriceTriggerMethodField.Set(value, nameof(EntryPriceTriggerMethod));
    }

    public bool IsGuaranteedStopLoss
    {
        get => _isGuaranteedStopLossField.Get();
        set => _isGuaranteedStopLossField.Set(value, nameof(IsGuaranteedStopLoss));
    }

    public bool IsTrailingStopLoss
    {
        get => _isTrailingStopLossField.Get();
        set => _isTrailingStopLossField.Set(value, nameof(IsTrailingStopLoss));
    }

    /// <summary>
    /// Cached by the calculated field, and only OnTraderUpdated refreshes it, so a switch to or
    /// from limited risk shows up after the account info's Updated event.
    /// </summary>
    public bool IsOrderTriggerMethodEnabled => _isOrderTriggerMethodEnabledField.Value;

    /// <summary>
    /// Setting it runs OnTriggerMethodChanged, which copies the option's value into the stop loss
    /// context.
    /// </summary>
    public IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod
    {
        get => _selectedTriggerMethodField.Get();
        set => _selectedTriggerMethodField.Set(value, nameof(SelectedTriggerMethod));
    }

    public IEnumerable<IListOptionViewModelWithValue<OrderTriggerMethod>> TriggerMethods => _allOrderTriggerMethodViewModels;

    public IMobileCommand SelectTriggerMethodCommand { get; }

    /// <summary>
    /// The explicit ISelectedTriggerMethodProvider members return the same values as the public
    /// ones.
    /// </summary>
    IListOptionViewModelWithValue<OrderTriggerMethod> ISelectedTriggerMethodProvider.SelectedTriggerMethod => SelectedTriggerMethod;

    IMobileCommand ISelectedTriggerMethodProvider.SelectTriggerMethodCommand => SelectTriggerMethodCommand;

    /// <summary>
    /// Falls back to the first option when no option matches the context's method.
    /// </summary>
    private IListOptionViewModelWithValue<OrderTriggerMethod> GetTriggerMethodViewModelFromContext()
    {
        // For example, if the context holds a method that has no option, the first option is
        // returned; First throws if the factory returned an empty array.
        return _allOrderTriggerMethodViewModels.FirstOrDefault(m => m.Value == _stopLossContext.TriggerMethod)
               ?? _allOrderTriggerMethodViewModels.First();
    }

    /// <summary>
    /// If the context then raises TriggerMethodChanged, UpdateTriggerMethodFromContext looks up the
    /// option for that same value, so the round trip settles on the selection just made.
    /// </summary>
    private void OnTriggerMethodChanged() => _stopLossContext.TriggerMethod = SelectedTriggerMethod.Value;

    private void OnIsTrailingChanged() => _stopLossContext.IsTrailing = IsTrailingStopLoss;

    private void OnIsGuaranteedChanged() => _stopLossContext.IsGuaranteed = IsGuaranteedStopLoss;

    /// <summary>
    /// When the context holds a method with no option, the fallback picks the first option, and the
    /// field's callback can then write that option's value into the context.
    /// </summary>
    private void UpdateTriggerMethodFromContext() => SelectedTriggerMethod = GetTriggerMethodViewModelFromContext();

    private void UpdateIsTrailingFromContext() => IsTrailingStopLoss = _stopLossContext.IsTrailing;

    private void UpdateIsGuaranteedFromContext() => IsGuaranteedStopLoss = _stopLossContext.IsGuaranteed;

    /// <summary>
    /// Recomputes whether the trigger side is editable from the account's limited-risk flag.
    /// </summary>
    private void OnTraderUpdated() => _isOrderTriggerMethodEnabledField.Refresh();

    public override void Dispose()
    {
        // Handlers go first, so a late event cannot reach a disposed field.
        _tradingAccountInfoRepository.TradingAccountInfo.Updated -= OnTraderUpdated;
        _stopLossContext.IsGuaranteedChanged -= UpdateIsGuaranteedFromContext;
        _stopLossContext.IsTrailingChanged -= UpdateIsTrailingFromContext;
        _stopLossContext.TriggerMethodChanged -= UpdateTriggerMethodFromContext;

        SelectTriggerMethodCommand.Dispose();
        _isOrderTriggerMethodEnabledField.Dispose();
        _isGuaranteedStopLossField.Dispose();
        _isTrailingStopLossField.Dispose();
        _entryPriceTriggerMethodField.Dispose();
        _selectedTriggerMethodField.Dispose();
        // The wrappers dispose the per-dependency state sources they wrap.
        StopLossStateViewModel.Dispose();
        GuaranteedStopLossStateViewModel.Dispose();
        // The allowed source is disposed after the guaranteed state wrapper that was built from
        // it.
        _isGuaranteedStopLossAllowedValueSource.Dispose();
        base.Dispose();
        // The validator goes last, after the base class that was constructed with it.
        _validator.Dispose();
    }
}
