/*
 * Base for the draggable entry price line of a pending order on the chart. Price, side, validity
 * and colour are calculated fields, refreshed by the order's Updated event and by the entry price
 * source's Invalidated and IsValidValueChanged events. Dragging goes through that source:
 * TouchDown and Scroll write a dirty price, and CancelScroll clears it. When no dirty value is
 * set, Price falls back to the order's own entry price. Derived classes decide what TouchUp does
 * and may call ResetEntryPrice.
 */
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders;

public abstract class OrderEntryPriceViewModelBase : ViewModel, IPendingOrderEntryPriceViewModel
{
    private readonly IEntryPriceValidatableValueSource _entryPriceValidatableValueSource;
    private readonly ICalculatedField<bool> _isValidOrder;
    private readonly IOrder _order;
    private readonly ICalculatedField<ProtectionColor> _orderColorField;
    private readonly ICalculatedField<double> _price;
    private readonly ICalculatedField<TradeSide> _tradeSide;

    protected OrderEntryPriceViewModelBase(
        IOrder order,
        IPanelContext panelContext,
        IEntryPriceValidatableValueSource entryPriceValidatableValueSource,
        Func<IOrder, IPanelContext, IPendingOrderDetailsViewModel> pendingOrderDetailsViewModelFactory
    )
    {
        _order = order;
        PanelContext = panelContext;
        _entryPriceValidatableValueSource = entryPriceValidatableValueSource;

        _price = CalculatedFields.CreateCalculatedField(this, nameof(Price), GetEntryPrice);
        _tradeSide = CalculatedFields.CreateCalculatedField(this, nameof(TradeSide), () => _order.TradeSide);
        _isValidOrder =
            CalculatedFields.CreateCalculatedField(this, nameof(IsValidOrder), () => _entryPriceValidatableValueSource.IsValidValue
            );

        // The colour field gets an initial value computed now, which reads IsValidOrder and
        // TradeSide, so it must come after those fields are created.
        _orderColorField = CalculatedFields.CreateCalculatedField(this, nameof(OrderColor), GetOrderColor, GetOrderColor());

        PendingOrderDetails = pendingOrderDetailsViewModelFactory.Invoke(_order, panelContext);
        ColorsViewModel = PanelContext.ChartContext.ColorsViewModel;

        _order.Updated += OnOrderUpdated;
        _entryPriceValidatableValueSource.Invalidated += OnEntryPriceValidatableInvalidated;
        _entryPriceValidatableValueSource.IsValidValueChanged += OnEntryPriceValidatableIsValidValueChanged;
    }

    public double Price => _price.Value;
    public TradeSide TradeSide => _tradeSide.Value;
    public IPendingOrderDetailsViewModel PendingOrderDetails { get; }
    public IPanelContext PanelContext { get; }
    public IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    public bool IsValidOrder => _isValidOrder.Value;
    public ProtectionColor OrderColor => _orderColorField.Value;

    public void TouchDown()
    {
        // Seeds the dirty value with the current price when a drag starts, so the line stays put
        // until the first Scroll.
        _entryPriceValidatableValueSource.SetDirtyValue(_price.Value);
    }

    public virtual void Scroll(double price)
    {
        _entryPriceValidatableValueSource.SetDirtyValue(price);
    }

    public void CancelScroll()
    {
        ResetEntryPrice();
    }

    public abstract void TouchUp();

    private ProtectionColor GetOrderColor()
    {
        // An invalid entry price shows the line as Disabled; otherwise the colour follows the
        // trade side.
        return IsValidOrder ? TradeSide.ToProtectionColor() : ProtectionColor.Disabled;
    }

    private void OnEntryPriceValidatableIsValidValueChanged()
    {
        _isValidOrder.Refresh();
        _orderColorField.Refresh();
    }

    private void OnEntryPriceValidatableInvalidated()
    {
        _price.Refresh();
    }

    private double GetEntryPrice()
    {
        // Example: with no dirty value, an order at 1.2345 shows 1.2345. After Scroll(1.2400),
        // once the source raises Invalidated, it shows 1.2400 until the dirty value is reset to
        // null.
        return _entryPriceValidatableValueSource.Value ?? (double)_order.EntryPrice;
    }

    public override void Dispose()
    {
        _order.Updated -= OnOrderUpdated;
        _entryPriceValidatableValueSource.Invalidated -= OnEntryPriceValidatableInvalidated;
        _entryPriceValidatableValueSource.IsValidValueChanged -= OnEntryPriceValidatableIsValidValueChanged;

        PendingOrderDetails.Dispose();

        base.Dispose();
    }

    protected void ResetEntryPrice()
    {
        _entryPriceValidatableValueSource.SetDirtyValue(null);
    }

    private void OnOrderUpdated()
    {
        _tradeSide.Refresh();
        _price.Refresh();
        _orderColorField.Refresh();
    }
}
