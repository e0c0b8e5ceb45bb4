/*
 * Composes the chart overlay for one open position from a dot-dash price line, an entry-point
 * marker and the details label. AddSubviews creates the three children and CreateBindings wires
 * them to the view model, so the children must exist before bindings are built. The colour is
 * computed from the trade side and the colour configuration, then fanned out to every child
 * through the Color setter. Bounds and BoundsChanged forward those of the details label, and the
 * event is relayed only while the layout is attached to a window.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Positions.EntryPrice
{
    public class PositionEntryPriceView : BindableFrameLayout<PositionEntryPriceView, IPositionEntryPriceViewModel>, IViewWithBounds
    {
        private Color _color;

        public PositionEntryPriceView(Context context) : base(context, null)
        {
        }

        public PositionEntryPriceView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
        {
        }

        private PositionDetailsView? PositionDetailsView { get; set; }
        private EntryPointView? EntryPointView { get; set; }
        private PriceLineView? LineView { get; set; }

        public Color Color
        {
            get => _color;
            set
            {
                _color = value;

                // Children may not exist yet when this runs; the value is still kept in _color for
                // the getter.
                if (LineView is not null)
                    LineView.Color = _color;

                if (PositionDetailsView is not null)
                    PositionDetailsView.Color = _color;

                if (EntryPointView is not null)
                    EntryPointView.Color = _color;
            }
        }

        /// <summary>
        /// Empty until the details label has been created.
        /// </summary>
        public Bounds Bounds => PositionDetailsView?.Bounds ?? Bounds.Empty;
        
        public event Action? BoundsChanged;

        protected override void CreateBindings(BindingDescriptionSet<PositionEntryPriceView, IPositionEntryPriceViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The null-forgiving operators rely on AddSubviews having created the children. Price
            // and PanelContext go to every child that positions itself by price; PanelContext uses
            // the nullify variant so a child like the details label receives null on dispose and
            // removes its transformation listener.
            bindingSet.BindOneWay(PositionDetailsView!,
                    (v, value) => v.IsExpanded = value,
                    vm => vm.PositionDetails.IsExpanded)
                .BindOneWay(
                    PositionDetailsView!,
                    (v, value) => v.Size = value,
                    vm => vm.PositionDetails.FormattedSizeViewModel.Value)
                .BindOneWay(
                    PositionDetailsView!,
                    (v, value) => v.TradeSide = value,
                    vm => vm.PositionDetails.TradeSide)
                .BindOneWay(
                    PositionDetailsView!,
                    (v, value) => v.Pips = value,
                    vm => vm.PositionDetails.PipsWithTitle)
                .BindOneWay(
                    PositionDetailsView!,
                    (v, value) => v.Price = value,
                    vm => vm.Price)
                .BindOneWayNullifyOnDispose(
                    PositionDetailsView!,
                    (v, value) => v.PanelContext = value,
                    vm => vm.PanelContext)
                .BindOneWay(
                    PositionDetailsView!,
                    (v, value) => v.Profit = value,
                    vm => vm.PositionDetails.ProfitFormattedWithPrefixViewModel.Value)

                .BindOneWay(EntryPointView!, (v, value) => v.Price = value, vm => vm.Price)
                .BindOneWay(EntryPointView!, (v, value) => v.TimeInUtc = value, vm => vm.TimeInUtc)
                .BindOneWayNullifyOnDispose(EntryPointView!, (v, value) => v.PanelContext = value,
                    vm => vm.PanelContext)

                .BindOneWay(LineView!, (v, value) => v.Price = value, vm => vm.Price)
                .BindOneWay(this, (v, value) => v.Color = value,
                    vm => vm.TradeSide,
                    vm => vm.ColorsViewModel.Configuration,
                    TradeSideAndConfigurationToColorValueCombiner.Instance)
                .BindOneWay(LineView!, (v, value) => v.BackgroundColor = value.ToAndroidColor(),
                    vm => vm.ColorsViewModel.Configuration.Background)
                .BindOneWayNullifyOnDispose(LineView!, (v, value) => v.PanelContext = value,
                    vm => vm.PanelContext);
        }

        protected override void AddSubviews()
        {
            if (Context == null)
                return;

            PositionDetailsView = new PositionDetailsView(Context, null!);
            EntryPointView = new EntryPointView(Context, null!);
            LineView = new PriceLineView(Context, null!);
            // Starts transparent; the real colour arrives later through the Color setter.
            LineView.LineParameters = LineParameters.CreateDotDash(Color.Transparent, DefaultLineWidthProvider.GetDefaultLineWidthInPixels());
            // Uses a zero start margin when Resources is unavailable.
            LineView.SetStartMargin(Resources?.GetDimension(Resource.Dimension.marginTradeLine) ?? 0);
            
            // FrameLayout draws later children on top, so this order puts the details label above
            // the marker and the line.
            AddView(LineView);
            AddView(EntryPointView);
            AddView(PositionDetailsView);
        }

        protected override void OnLayoutAttachedToWindow()
        {
            base.OnLayoutAttachedToWindow();

            // Subscribed on attach and removed on detach, so reattaching does not add a second
            // handler.
            if (PositionDetailsView != null)
                PositionDetailsView.BoundsChanged += OnDetailsViewBoundsChanged;
        }

        private void OnDetailsViewBoundsChanged()
        {
            BoundsChanged.Raise();
        }

        protected override void OnLayoutDetachedFromWindow()
        {
            // Unsubscribes before base detach handling, so the child no longer calls into this
            // view once it is off the window.
            if (PositionDetailsView != null)
                PositionDetailsView.BoundsChanged -= OnDetailsViewBoundsChanged;

            base.OnLayoutDetachedFromWindow();
        }

        protected override void RemoveSubviews()
        {
            // Removes the same three children that AddSubviews added.
            RemoveView(LineView);
            RemoveView(EntryPointView);
            RemoveView(PositionDetailsView);
        }
    }
}
