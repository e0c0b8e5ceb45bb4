/*
 * Draws a pending order's entry price on a chart panel as a horizontal dot-dash line plus a
 * details label, both placed at the pixel row for the order's price. The view model supplies
 * price, side, validity, panel context and colors through one-way bindings. A new price, a new
 * panel context or a change in the panel's price transformation recomputes the pixel row and moves
 * both child views. The color depends on validity first and then on side, and is pushed to both
 * children. The label's bounds serve as this view's bounds, and its bounds-change event is
 * forwarded while the view is attached to a window.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Binding.Attributes;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Trades.PendingOrders;
using Mobile.ViewModels.Extensions;
using System;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.PendingOrders;

public sealed class ChartPendingOrderEntryPriceView(
    Context context,
    IAttributeSet? attributeSet)
    : BindableFrameLayout<ChartPendingOrderEntryPriceView, IPendingOrderEntryPriceViewModel>(context, attributeSet),
        IViewWithBounds,
        IPriceTransformationChangedListener
{
    /// <summary>
    /// This is evaluated on every access, so the theme attribute is read again each time the order
    /// color is updated.
    /// </summary>
    private Color _invalidStateColor => this.GetMaterialColor(Resource.Attribute.invalidState);

    private Color _buyColor;
    private bool _isValidOrder;
    private IPanelContext? _panelContext;

    private double _price;
    private Color _sellColor;
    private TradeSide _tradeSide;

    public ChartPendingOrderEntryPriceView(Context context): this(context, null)
    {
    }

    private PendingOrderDetailsView? DetailsView { get; set; }

    private PixelPriceLineView? LineView { get; set; }

    public double Price
    {
        get => _price;
        set
        {
            // Setting the same price again skips repositioning. The comparison is exact double
            // equality.
            if (_price == value)
                return;

            _price = value;

            UpdatePriceInPixel();
        }
    }

    /// <summary>
    /// The setter removes the listener from the old context before adding it to the new one, so
    /// this view stops hearing about transformations of a panel it no longer belongs to. It then
    /// repositions at once, because the new context may map prices to pixels differently.
    /// </summary>
    [SetToNullAfterBinding]
    public IPanelContext? PanelContext
    {
        get => _panelContext;
        set
        {
            _panelContext?.PriceTransformationChangedEvent.RemoveListener(this);

            _panelContext = value;

            _panelContext?.PriceTransformationChangedEvent.AddListener(this, true);

            UpdatePriceInPixel();
        }
    }

    public bool IsValidOrder
    {
        get => _isValidOrder;
        set
        {
            if (_isValidOrder == value)
                return;

            _isValidOrder = value;

            UpdateOrderColor();
        }
    }

    /// <summary>
    /// Unlike Price and IsValidOrder, this setter and the two color setters have no equality guard,
    /// so every assignment recolors both children.
    /// </summary>
    public TradeSide TradeSide
    {
        get => _tradeSide;
        set
        {
            _tradeSide = value;

            UpdateOrderColor();
        }
    }

    public Color SellColor
    {
        get => _sellColor;
        set
        {
            _sellColor = value;

            UpdateOrderColor();
        }
    }

    public Color BuyColor
    {
        get => _buyColor;
        set
        {
            _buyColor = value;

            UpdateOrderColor();
        }
    }

    public void OnYTransformationChanged() => UpdatePriceInPixel();

    /// <summary>
    /// This stays empty until AddSubviews has created DetailsView.
    /// </summary>
    public Bounds Bounds => DetailsView?.Bounds ?? Bounds.Empty;

    public event Action? BoundsChanged;

    private void UpdateOrderColor()
    {
        var color = GetOrderColor();

        if (LineView is not null)
            LineView.Color = color;

        if (DetailsView is not null)
            DetailsView.Color = color;
    }

    /// <summary>
    /// Validity overrides side. An invalid Buy order gets the invalid-state color. A valid Buy
    /// order gets the buy color, and a valid order of any other side gets the sell color.
    /// </summary>
    private Color GetOrderColor() => 
        !_isValidOrder 
            ? _invalidStateColor
            : GetColorForValidOrder(_tradeSide);

    private Color GetColorForValidOrder(TradeSide tradeSide) =>
        tradeSide switch
        {
            TradeSide.Buy => _buyColor,
            _ => _sellColor
        };

    private void UpdatePriceInPixel()
    {
        var pixelPrice = GetPriceInPixel();

        DetailsView?.SetPositionY(pixelPrice);

        LineView?.SetPositionY(pixelPrice);
    }

    /// <summary>
    /// When there is no panel context or no Y transformation, -1 is returned and passed to both
    /// children as their position.
    /// </summary>
    private float GetPriceInPixel()
    {
        var pixelPrice = -1f;

        if (PanelContext?.YTransformation is not { } yTransformation)
            return pixelPrice;

        pixelPrice = (float)yTransformation.GetPixelByPrice(Price);

        return pixelPrice;
    }

    /// <summary>
    /// This view binds Price and PanelContext to itself to drive positioning. LineView also gets
    /// Price and PanelContext directly, and both children get the configured background color.
    /// </summary>
    protected override void CreateBindings(BindingDescriptionSet<ChartPendingOrderEntryPriceView, IPendingOrderEntryPriceViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        bindingSet.BindOneWay(() => Price, vm => vm.Price);
        bindingSet.BindOneWay(() => TradeSide, vm => vm.TradeSide);
        bindingSet.BindOneWay(() => IsValidOrder, vm => vm.IsValidOrder);
        bindingSet.BindOneWay(() => PanelContext, vm => vm.PanelContext);

        bindingSet.BindOneWay(DetailsView, v => v.Price, vm => vm.Price);
        bindingSet.BindOneWay(DetailsView, v => v.PendingOrderTypeWithTradeSide, vm => vm.PendingOrderDetails.OrderTypeWithTradeSide);
        bindingSet.BindOneWay(DetailsView, v => v.FormattedSize, vm => vm.PendingOrderDetails.FormattedSizeViewModel.Value);
        bindingSet.BindOneWay(DetailsView, v => v.IsSelected, vm => vm.PendingOrderDetails.IsSelected);
        bindingSet.BindOneWay(DetailsView, v => v.IsValidOrder, vm => vm.IsValidOrder);
        bindingSet.BindOneWay(DetailsView, v => v.BackgroundColor, vm => vm.ColorsViewModel.Configuration.Background, v => v.ToAndroidColor());
        bindingSet.BindOneWay(DetailsView, v => v.CloseSingleTapCommand, vm => vm.PendingOrderDetails.CloseCommand);

        bindingSet.BindOneWay(LineView, v => v.Price, vm => vm.Price);
        bindingSet.BindOneWay(LineView, v => v.PanelContext, vm => vm.PanelContext);
        bindingSet.BindOneWay(LineView, v => v.BackgroundColor, vm => vm.ColorsViewModel.Configuration.Background, v => v.ToAndroidColor());

        // Buy and sell colors come from the configuration's BuyLines and SellLines entries, which
        // are converted to Android colors and fed into UpdateOrderColor through the setters.
        bindingSet.BindOneWay(this, v => v.BuyColor, vm => vm.ColorsViewModel.Configuration.BuyLines, v => v.ToAndroidColor());
        bindingSet.BindOneWay(this, v => v.SellColor, vm => vm.ColorsViewModel.Configuration.SellLines, v => v.ToAndroidColor());
    }

    protected override void ApplyStyles()
    {
        base.ApplyStyles();

        if (LineView is not null)
        {
            // The line starts transparent. Its real color arrives later through UpdateOrderColor.
            LineView.LineParameters = LineParameters.CreateDotDash(Color.Transparent, DefaultLineWidthProvider.GetDefaultLineWidthInPixels());

            if (Resources is { } resources)
            {
                LineView.SetStartMargin(resources.GetDimension(Resource.Dimension.pending_order_line_view_left_margin));
            }
        }
    }

    protected override void AddSubviews()
    {
        // Without a Context no children are created. LineView and DetailsView then stay null,
        // which is why every later use of them is null-guarded.
        if (Context is null)
            return;

        DetailsView = new PendingOrderDetailsView(Context, null);

        LineView = new PixelPriceLineView(Context, null);

        // LineView is added before DetailsView, so the frame layout draws the label on top of the
        // line.
        AddView(LineView);

        AddView(DetailsView);
    }

    protected override void RemoveSubviews()
    {
        RemoveView(LineView);

        RemoveView(DetailsView);
    }

    protected override void OnLayoutAttachedToWindow()
    {
        base.OnLayoutAttachedToWindow();

        // This subscription is paired with the removal in OnLayoutDetachedFromWindow, so each
        // attachment holds exactly one handler.
        if (DetailsView is not null)
            DetailsView.BoundsChanged += OnDetailsViewBoundsChanged;
    }

    private void OnDetailsViewBoundsChanged() => BoundsChanged.Raise();

    protected override void OnLayoutDetachedFromWindow()
    {
        // The handler is removed before the base detach logic runs, mirroring the attach order.
        if (DetailsView is not null)
            DetailsView.BoundsChanged -= OnDetailsViewBoundsChanged;

        base.OnLayoutDetachedFromWindow();
    }
}
