/*
 * Backs the screen for editing an open position's stop loss. It holds the guaranteed flag, the
 * trailing flag and the trigger method in thread-safe fields and keeps them in step with the
 * shared stop loss context in both directions: each field's change callback writes the context,
 * and each context change event writes the field back. The guaranteed flag is taken from the
 * position at construction and again whenever the position changes, and it is also pushed into the
 * guaranteed stop loss state source. The base class receives a validator built from the symbol,
 * position and trade side contexts. Dispose removes the four event handlers added in the
 * constructor before it disposes the fields and sources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Controls.Base;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.ValueSources.Orders;
using Mobile.ViewModels.ValueSources.Profit;
using Mobile.ViewModels.ValueSources.Threading;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Controls.Protections
{
    public class ModifyPositionStopLossViewModel : ModifyPositionProtectionViewModel, IModifyPositionStopLossViewModel
    {
        /// <summary>
        /// Holds every trigger method option, created once in the constructor. TriggerMethods
        /// returns this same array, and the lookup from the context searches it by Value.
        /// </summary>
        private readonly IListOptionViewModelWithValue<OrderTriggerMethod>[] _allOrderTigerMethodViewModels;

        /// <summary>
        /// Created for modify-position use from the allowed-GSL source. SetGsl feeds it the
        /// position's guaranteed flag, and GuaranteedStopLossStateViewModel wraps it for the view.
        /// </summary>
        private readonly IGuaranteedStopLossStateValueSource
            _guaranteedStopLossStateValueSource;

        private readonly
            IIsGuaranteedStopLossAllowedValueSource _isGuaranteedStopLossAllowedValueSource;

        /// <summary>
        /// Created without an initial value. The constructor ends by setting it from the position,
        /// and every later position change resets it the same way.
        /// </summary>
        private readonly IThreadSafeField<bool> _isGuaranteedStopLossField;

        /// <summary>
        /// Reads true unless the trading account is limited risk. OnTraderUpdated refreshes it; it
        /// does not follow the account on its own.
        /// </summary>
        private readonly ICalculatedField<bool> _isOrderTriggerMethodEnabledField;

        private readonly
            IThreadSafeField<IListOptionViewModelWithValue<OrderTriggerMethod>>
            _selectedTriggerMethodField;

        private readonly IStopLossContext _stopLossContext;

        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        private readonly IThreadSafeField<bool> _trailingStopLossField;

        public ModifyPositionStopLossViewModel(
            IContext<TradeSide> tradeSideContext,
            ISymbolContext symbolContext,
            IStopLossContext stopLossContext,
            Func<ISymbolContext, IDigitsInfoValueSource> digitsInfoValueSourceFactory,
            IModifyPositionStopLossViewModelValidatorFactory stopLossViewModelValidatorFactory,
            IPositionContext positionContext,
            IProfitValuesFactory profitValuesFactory,
            IOrderValuesFactory orderValuesFactory,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            IPipsCalculationService pipsCalculationService,
            IStopLossPipsDefaultValueService stopLossPipsDefaultValueService,
            ISymbolContextStopLossStateValueSourceFactory symbolContextStopLossStateValueSourceFactory,
            IGuaranteedStopLossStateValueSourceFactory
                guaranteedStopLossStateValueSourceFactory,
            IMobileIsGuaranteedStopLossAllowedValueSourceFactory
                mobileIsGuaranteedStopLossAllowedValueSourceFactory,
            IThreadSafeValueSourceViewModelFactory threadSafeValueSourceViewModelFactory,
            IPickerNavigationCommandFactory pickerNavigationCommandFactory,
            IOrderTriggerMethodViewModelsFactory orderTriggerMethodViewModelsFactory,
            IValidationAdapterFactory validationAdapterFactory,
            IMainThreadDispatcher mainThreadDispatcher) : base(
            stopLossViewModelValidatorFactory.Create(symbolContext, positionContext,
                tradeSideContext), positionContext, symbolContext,
            digitsInfoValueSourceFactory, profitValuesFactory,
            orderValuesFactory, pipsCalculationService, stopLossPipsDefaultValueService,
            threadSafeValueSourceViewModelFactory, stopLossContext, validationAdapterFactory,
            mainThreadDispatcher)
        {
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _stopLossContext = stopLossContext;

            // Built per symbol and disposed in Dispose. It also feeds the guaranteed state source
            // created next, so it must exist before that source.
            _isGuaranteedStopLossAllowedValueSource =
                mobileIsGuaranteedStopLossAllowedValueSourceFactory.Create(
                    symbolContext);

            _guaranteedStopLossStateValueSource = guaranteedStopLossStateValueSourceFactory
                .CreateForModifyPosition(
                    _isGuaranteedStopLossAllowedValueSource);

            _allOrderTigerMethodViewModels = orderTriggerMethodViewModelsFactory.CreateAll();

            // Made eager and wrapped as a thread-safe view model so the view can bind to the
            // symbol's stop loss state. Dispose disposes the wrapper.
            StopLossStateViewModel = symbolContextStopLossStateValueSourceFactory
                .Create(symbolContext)
                .AsEager()
                .ToThreadSafeViewModel();

            GuaranteedStopLossStateViewModel =
                _guaranteedStopLossStateValueSource
                    .AsEager()
                    .ToThreadSafeViewModel();

            // Both start from the context, which holds the position's own stop loss.
            _selectedTriggerMethodField =
                ThreadSafeFields.CreateMutable(this,
                    GetTriggerMethodViewModelFromContext(),
                    OnTriggerMethodChanged);

            // Its change callback copies the flag into the context, which other listeners on the
            // context then see.
            _trailingStopLossField =
                ThreadSafeFields.CreateMutable(this, _stopLossContext.IsTrailing, OnIsTrailingChanged);

            _isGuaranteedStopLossField =
                ThreadSafeFields.CreateMutable<bool>(this,
                    OnIsGuaranteedChanged);

            // The delegate runs again on each Refresh. The name passed in is the property that the
            // field reports as changed.
            _isOrderTriggerMethodEnabledField = CalculatedFields.CreateCalculatedField(this,
                nameof(IsOrderTriggerMethodEnabled),
                () => !_tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk);

            // The picker assigns its result through the SelectedTriggerMethod setter, so a pick
            // runs OnTriggerMethodChanged like any other change. The title, the options and the
            // current selection are delegates, so each one is read when the picker opens.
            SelectTriggerMethodCommand = pickerNavigationCommandFactory
                .Create<IListOptionViewModelWithValue<OrderTriggerMethod>>(
                    result => SelectedTriggerMethod = result,
                    () => LocalizedStrings.MobileStrings.TriggerSide,
                    () => TriggerMethods,
                    () => SelectedTriggerMethod,
                    null,
                    false);

            // Added here and removed in Dispose; the handler only refreshes the trigger method
            // enabled field.
            _tradingAccountInfoRepository.TradingAccountInfo.Updated += OnTraderUpdated;

            // These three handlers copy context values into the fields. Each field's own callback
            // then writes the same value back to the context.
            _stopLossContext.IsGuaranteedChanged += UpdateIsGuaranteedFromContext;
            _stopLossContext.IsTrailingChanged += UpdateIsTrailingFromContext;
            _stopLossContext.TriggerMethodChanged += UpdateTriggerMethodFromContext;

            // Must run after the guaranteed field and the state source exist, because it writes to
            // both.
            SetIsGuaranteedStopLossValue();
        }

        /// <summary>
        /// The base class reads the trigger method from the current selection. The selection is
        /// never null as long as the factory returns at least one option.
        /// </summary>
        protected override OrderTriggerMethod OrderTriggerMethod => SelectedTriggerMethod.Value;
        public IThreadSafeValueSourceViewModel<StopLossState>
            StopLossStateViewModel { get; }
        public IThreadSafeValueSourceViewModel<GuaranteedStopLossState>
            GuaranteedStopLossStateViewModel
        { get; }

        public bool IsGuaranteedStopLoss
        {
            get => _isGuaranteedStopLossField.Get();
            set => _isGuaranteedStopLossField.Set(value, nameof(IsGuaranteedStopLoss));
        }

        public bool IsTrailingStopLoss
        {
            get => _trailingStopLossField.Get();
            set => _trailingStopLossField.Set(value, nameof(IsTrailingStopLoss));
        }

        public IListOptionViewModelWithValue<OrderTriggerMethod> SelectedTriggerMethod
        {
            get => _selectedTriggerMethodField.Get();
            set => _selectedTriggerMethodField.Set(value, nameof(SelectedTriggerMethod));
        }

        public IEnumerable<IListOptionViewModelWithValue<OrderTriggerMethod>>
            TriggerMethods
        {
            get => _allOrderTigerMethodViewModels;
        }

        public IMobileCommand SelectTriggerMethodCommand { get; }

        public bool IsOrderTriggerMethodEnabled => _isOrderTriggerMethodEnabledField.Value;

        private void UpdateTriggerMethodFromContext()
        {
            // Goes through the property setter, so OnTriggerMethodChanged runs and the estimated
            // distance is recomputed.
            SelectedTriggerMethod = GetTriggerMethodViewModelFromContext();
        }

        private IListOptionViewModelWithValue<OrderTriggerMethod>
            GetTriggerMethodViewModelFromContext()
        {
            // Uses the option whose Value matches the context. If no option matches, it falls back
            // to the first option in the list. First throws if the factory returned no options.
            return TriggerMethods.FirstOrDefault(m => m.Value == _stopLossContext.TriggerMethod)
                   ?? TriggerMethods.First();
        }

        private void UpdateIsTrailingFromContext()
        {
            IsTrailingStopLoss = _stopLossContext.IsTrailing;
        }

        private void UpdateIsGuaranteedFromContext()
        {
            IsGuaranteedStopLoss = _stopLossContext.IsGuaranteed;
        }

        private void OnIsTrailingChanged()
        {
            _stopLossContext.IsTrailing = IsTrailingStopLoss;
        }

        private void OnIsGuaranteedChanged()
        {
            _stopLossContext.IsGuaranteed = IsGuaranteedStopLoss;
        }

        private void OnTriggerMethodChanged()
        {
            // The context is written before InitializeEstimatedDistance runs, so that step runs
            // after the new method is already stored.
            _stopLossContext.TriggerMethod = SelectedTriggerMethod.Value;

            InitializeEstimatedDistance();
        }

        /// <summary>
        /// Sets the field first, which can also update the context through OnIsGuaranteedChanged,
        /// and then passes the same value to the state source. Both therefore end up holding the
        /// position's flag.
        /// </summary>
        private void SetIsGuaranteedStopLossValue()
        {
            IsGuaranteedStopLoss = Position.IsGuaranteedStopLoss;
            _guaranteedStopLossStateValueSource.SetGsl(IsGuaranteedStopLoss);
        }

        private void OnTraderUpdated()
        {
            _isOrderTriggerMethodEnabledField.Refresh();
        }

        protected override void PositionChanged()
        {
            // The base update runs first. The guaranteed toggle is then reset to the position's
            // value, which replaces any change the user made to it.
            base.PositionChanged();

            SetIsGuaranteedStopLossValue();
        }

        public override void Dispose()
        {
            // Handlers are removed before the fields they write are disposed, so a late event
            // cannot reach a disposed field.
            _tradingAccountInfoRepository.TradingAccountInfo.Updated -= OnTraderUpdated;

            _stopLossContext.IsGuaranteedChanged -= UpdateIsGuaranteedFromContext;
            _stopLossContext.IsTrailingChanged -= UpdateIsTrailingFromContext;
            _stopLossContext.TriggerMethodChanged -= UpdateTriggerMethodFromContext;

            SelectTriggerMethodCommand.Dispose();
            _isGuaranteedStopLossField.Dispose();
            _selectedTriggerMethodField.Dispose();
            _trailingStopLossField.Dispose();
            _isGuaranteedStopLossAllowedValueSource.Dispose();
            StopLossStateViewModel.Dispose();
            GuaranteedStopLossStateViewModel.Dispose();
            base.Dispose();
        }
    }
}
