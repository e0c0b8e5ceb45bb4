/*
 * Drives the chart handle for one pending order's protection. Touch, scroll and selection input
 * become a dirty price on the protection price value source, and a successful touch up commits
 * that price through the order protection. The constructor builds per-protection contexts and a
 * validity value source, then exposes derived values as calculated fields keyed by property name.
 * Every event it subscribes to ends in RefreshCalculatedFields. An order update or an entry price
 * invalidation first pushes the current entry price into the entry price context that the validity
 * source shares. Dispose unsubscribes every handler and disposes what the constructor created.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Protection.LanmeTor;
using Mobile.Domain.Promises;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Core.Tools.Threading.SafeFields;
using IViewModel = Core.Tools.NotifyPropertyChanged.IViewModel;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    public class ChartPendingOrderProtectionViewModel : BoundsViewModelBase, IChartProtectionViewModel
    {
        private readonly ICalculatedField<bool> _canModifyProtectionField;
        private readonly ICalculatedField<int> _directionCoefficientField;
        private readonly IEntryPriceContextDisposable _entryPriceContextDisposable;
        private readonly ICalculatedField<double> _entryPriceField;
        private readonly IEntryPriceValidatableValueSource _entryPriceValidatableValueSource;
        private readonly IPendingOrderProtection _pendingOrderProtection;
        private readonly ICalculatedField<ProtectionColor> _protectionColorField;
        private readonly IProtectionIsValidValueSource _protectionIsValidValueSource;
        private readonly ICalculatedField<double?> _protectionPriceField;
        private readonly IProtectionPriceValueSource _protectionPriceValueSource;
        private readonly IProtectionViewModelStateCalculator _protectionViewModelStateCalculator;
        private readonly ICalculatedField<ProtectionViewModelState> _stateField;
        private readonly ISymbolContext _symbolContext;
        private readonly ITradeSideContext _tradeSideContext;

        /// <summary>
        /// Price supplied by SetDirtyPrice. It is used as a temporary protection price when a
        /// selected order without protection is touched down.
        /// </summary>
        private double _dirtyPrice;
        private bool _isSelected;
        /// <summary>
        /// True for 80 ms after each TouchDown. A TouchUp inside that window counts as a single
        /// click, so the dirty price is discarded instead of committed.
        /// </summary>
        private bool _needsToPreventSingleClick;

        public ChartPendingOrderProtectionViewModel(
            IPendingOrderProtection pendingOrderProtection,
            IEntryPriceValidatableValueSource entryPriceValidatableValueSource,
            IPanelContext panelContext,
            Func<IPendingOrderProtection, IProtectionPriceValueSource> protectionPriceValueSourceFactory,
            IPendingOrderProtectionDetailsViewModelFactory protectionDetailsViewModelFactory,
            IProtectionViewModelStateCalculator protectionViewModelStateCalculator,
            IPendingOrderProtectionIsValidValueSourceFactory pendingOrderProtectionIsValidValueSourceFactory,
            IProtectionContextFactory protectionContextFactory
        )
        {
            _pendingOrderProtection = pendingOrderProtection;
            _entryPriceValidatableValueSource = entryPriceValidatableValueSource;

            // The price value source, the symbol and trade side contexts, the entry price context
            // and the validity source are created here for each protection, which is why Dispose
            // disposes them. The passed-in entry price validatable source is only unsubscribed,
            // never disposed.
            _protectionPriceValueSource = protectionPriceValueSourceFactory(_pendingOrderProtection);
            _symbolContext = protectionContextFactory.CreateSymbolContext(_pendingOrderProtection.Symbol);
            _tradeSideContext = protectionContextFactory.CreateTradeSideContext(pendingOrderProtection);
            
            _entryPriceContextDisposable = protectionContextFactory.CreateEntryPriceContext(pendingOrderProtection);
            // The validity source receives these same context objects, so it shares the entry
            // price context that UpdateEntryPriceContext later writes.
            _protectionIsValidValueSource = pendingOrderProtectionIsValidValueSourceFactory.Create(_symbolContext, _tradeSideContext, _entryPriceContextDisposable, pendingOrderProtection, _protectionPriceValueSource);
            
            PanelContext = panelContext;
            _protectionViewModelStateCalculator = protectionViewModelStateCalculator;

            _directionCoefficientField = CalculatedFields.CreateCalculatedField<int>(
                this,
                nameof(DirectionCoefficient),
                GetDirectionCoefficient);

            _entryPriceField = CalculatedFields.CreateCalculatedField<double>(
                this,
                nameof(EntryPrice),
                GetEntryPrice);

            _protectionPriceField = CalculatedFields.CreateCalculatedField<double?>(
                this,
                nameof(ProtectionPrice),
                () => _protectionPriceValueSource.Value);

            _canModifyProtectionField = CalculatedFields.CreateCalculatedField<bool>(
                this,
                nameof(CanModifyProtection),
                GetCanModifyPropertyValue);

            _stateField = CalculatedFields.CreateCalculatedField<ProtectionViewModelState>(
                this,
                nameof(State),
                GetState);

            // Created last because its initial value is computed at once through
            // GetProtectionColor. That method reads State and CanModifyProtection, so _stateField
            // and _canModifyProtectionField must already be assigned.
            _protectionColorField = CalculatedFields.CreateCalculatedField<ProtectionColor>(
                this,
                nameof(ProtectionColor),
                GetProtectionColor,
                GetProtectionColor());

            ProtectionDetails = protectionDetailsViewModelFactory.Create(_pendingOrderProtection, _protectionPriceValueSource, _entryPriceValidatableValueSource);
            ColorsViewModel = PanelContext.ChartContext.ColorsViewModel;

            // Subscriptions come after every field exists, since each handler refreshes all
            // calculated fields.
            _protectionPriceValueSource.Invalidated += OnProtectionPriceInvalidated;

            // An order update and an entry price invalidation both rewrite the entry price context
            // before refreshing. An IsValidValue change only refreshes.
            _pendingOrderProtection.Updated += RefreshFieldsAndEntryPriceContext;
            _protectionIsValidValueSource.Invalidated += OnProtectionIsValidInvalidated;

            _entryPriceValidatableValueSource.Invalidated += OnEntryPriceValidatableInvalidated;
            _entryPriceValidatableValueSource.IsValidValueChanged += RefreshCalculatedFields;
        }

        public bool CanModifyProtection => _canModifyProtectionField.Value;

        public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

        public ProtectionColor ProtectionColor => _protectionColorField.Value;

        public IPanelContext PanelContext { get; }

        public double EntryPrice => _entryPriceField.Value;

        public double? ProtectionPrice => _protectionPriceField.Value;

        public int DirectionCoefficient => _directionCoefficientField.Value;

        public ProtectionViewModelState State => _stateField.Value;

        public IProtectionDetailsViewModel ProtectionDetails { get; }

        /// <summary>
        /// Selection changes both the state and the color. Deselecting also clears the dirty value,
        /// so a dragged price that was never saved is dropped.
        /// </summary>
        public void SetIsSelected(bool isTradeSelected)
        {
            _isSelected = isTradeSelected;

            _stateField.Refresh();
            _protectionColorField.Refresh();

            if (!isTradeSelected) ResetProtectionPrice();
        }

        public void SetDirtyPrice(double dirtyPrice)
        {
            _dirtyPrice = dirtyPrice;
        }

        /// <summary>
        /// Rounds to the symbol's digits first, so the dirty value and the value forwarded to the
        /// order protection are the same number.
        /// </summary>
        public void Scroll(double price)
        {
            var roundedPrice = _pendingOrderProtection.Symbol.DigitsInfo.RoundPrice(price);

            _protectionPriceValueSource.SetDirtyValue(roundedPrice);
            _pendingOrderProtection.Scroll(roundedPrice);
        }

        public void CancelScroll()
        {
            ResetProtectionPrice();
        }

        /// <summary>
        /// Commits only when the protection can be modified, the 80 ms window after TouchDown has
        /// passed, and the state is NotExistedVisible or Dragging. Example: a touch up 50 ms after
        /// touch down finds the flag still true, so it resets the price and refreshes the state.
        /// </summary>
        public void TouchUp()
        {
            if (_needsToPreventSingleClick || !CanModifyProtection)
            {
                ResetProtectionPrice();
                _stateField.Refresh();
                return;
            }

            if (_stateField.Value == ProtectionViewModelState.NotExistedVisible || _stateField.Value == ProtectionViewModelState.Dragging) OnTouchUpSuccess();
        }

        /// <summary>
        /// Declared async void, so the caller does not wait. The flag is set synchronously before
        /// the await and cleared by the continuation 80 ms later. If a second TouchDown comes
        /// inside that time, the first continuation still clears the flag at its own 80 ms mark.
        /// </summary>
        public async void TouchDown()
        {
            // Runs before the refreshes so that the state and color already reflect the fake
            // protection price.
            SetDirtyPriceForFakeProtectionIfNeed();

            _stateField.Refresh();
            _protectionColorField.Refresh();

            _needsToPreventSingleClick = true;
            await Task.Delay(80);
            _needsToPreventSingleClick = false;
        }

        public void ResetProtectionPrice()
        {
            _protectionPriceValueSource.SetDirtyValue(null);
        }

        private void OnProtectionIsValidInvalidated()
        {
            RefreshCalculatedFields();
        }

        /// <summary>
        /// Both the entry price and the protection price must be valid. If either fails,
        /// modification is off and the color becomes Disabled, unless the state is
        /// NotExistedVisible.
        /// </summary>
        private bool GetCanModifyPropertyValue()
        {
            return _entryPriceValidatableValueSource.IsValidValue && _protectionIsValidValueSource.Value;
        }

        /// <summary>
        /// The validatable entry price is used while it has a value. Otherwise the order's decimal
        /// entry price is converted to double.
        /// </summary>
        private double GetEntryPrice()
        {
            return _entryPriceValidatableValueSource.Value ?? (double)_pendingOrderProtection.EntryPrice;
        }

        private void OnEntryPriceValidatableInvalidated()
        {
            RefreshFieldsAndEntryPriceContext();
        }

        private void RefreshFieldsAndEntryPriceContext()
        {
            UpdateEntryPriceContext();
            RefreshCalculatedFields();
        }

        /// <summary>
        /// A fake protection is shown only for a selected order that has no protection price yet.
        /// Its value comes from the last SetDirtyPrice call, or 0 if SetDirtyPrice was never
        /// called.
        /// </summary>
        private void SetDirtyPriceForFakeProtectionIfNeed()
        {
            var needSwitchOnFakeProtection = _isSelected && _pendingOrderProtection.ProtectionPrice == null;
            if (needSwitchOnFakeProtection) _protectionPriceValueSource.SetDirtyValue(_dirtyPrice);
        }

        /// <summary>
        /// Sends a modification only when HasProtectionPriceChanges reports a difference for the
        /// current value. The dirty value is cleared when the returned promise completes, whatever
        /// the result.
        /// </summary>
        private void OnTouchUpSuccess()
        {
            if (_pendingOrderProtection.HasProtectionPriceChanges(_protectionPriceValueSource.Value))
                _pendingOrderProtection.ModifyProtection(_protectionPriceValueSource.Value)
                    .OnCompleted(result => { ResetProtectionPrice(); });
        }

        /// <summary>
        /// Mirrors GetEntryPrice but works in decimal. It takes the validatable value cast to
        /// decimal when present, else the order's entry price, and wraps it in a new EntryPrice for
        /// the shared context.
        /// </summary>
        private void UpdateEntryPriceContext()
        {
            var entryPrice = _entryPriceValidatableValueSource.Value == null
                ? _pendingOrderProtection.EntryPrice
                : (decimal)_entryPriceValidatableValueSource.Value.Value;

            _entryPriceContextDisposable.Value = new Mobile.Domain.Trading.EntryPrice(entryPrice);
        }

        /// <summary>
        /// NotExistedVisible takes priority and shows ReadyToCreate regardless of validity.
        /// Otherwise the color is the trade side's color when the protection can be modified, else
        /// Disabled.
        /// </summary>
        private ProtectionColor GetProtectionColor()
        {
            if (State == ProtectionViewModelState.NotExistedVisible)
                return ProtectionColor.ReadyToCreate;
            
            return CanModifyProtection ? _pendingOrderProtection.TradeSide.ToProtectionColor() : ProtectionColor.Disabled;
        }

        private void OnProtectionPriceInvalidated()
        {
            RefreshCalculatedFields();
        }

        /// <summary>
        /// The calculator decides from three inputs: selection, the current protection price value,
        /// and whether the protection can be modified.
        /// </summary>
        private ProtectionViewModelState GetState()
        {
            return _protectionViewModelStateCalculator.GetState(_isSelected, _protectionPriceValueSource.Value,
                CanModifyProtection);
        }

        private int GetDirectionCoefficient()
        {
            return _pendingOrderProtection.GetDirectionCoefficient();
        }

        /// <summary>
        /// The order refreshes CanModifyProtection and ProtectionPrice before State, and State
        /// before ProtectionColor, matching what each getter reads.
        /// </summary>
        private void RefreshCalculatedFields()
        {
            _directionCoefficientField.Refresh();
            _entryPriceField.Refresh();
            _canModifyProtectionField.Refresh();
            _protectionPriceField.Refresh();
            _stateField.Refresh();
            _protectionColorField.Refresh();
        }

        #region IDisposable

        /// <summary>
        /// Removes every handler added in the constructor, disposes the contexts, sources and
        /// ProtectionDetails it created, then calls the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            _entryPriceValidatableValueSource.IsValidValueChanged -= RefreshCalculatedFields;
            _entryPriceValidatableValueSource.Invalidated -= OnEntryPriceValidatableInvalidated;
            _tradeSideContext.Dispose();
            _symbolContext.Dispose();
            _entryPriceContextDisposable.Dispose();
            _pendingOrderProtection.Updated -= RefreshFieldsAndEntryPriceContext;

            _protectionPriceValueSource.Invalidated -= OnProtectionPriceInvalidated;
            _protectionIsValidValueSource.Invalidated -= OnProtectionIsValidInvalidated;
            ProtectionDetails.Dispose();
            _protectionPriceValueSource.Dispose();
            _protectionIsValidValueSource?.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
