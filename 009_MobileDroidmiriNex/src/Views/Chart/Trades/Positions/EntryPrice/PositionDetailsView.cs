/*
 * Draws the floating label of an open position on a chart. The label is a filled box showing the
 * position size and a trade-side arrow, plus pips and profit when expanded, and it stays
 * vertically level with the position's price. Property setters write into drawable items that live
 * for the whole view, then invalidate. Toggling expansion only rebuilds the item list around those
 * same drawables. The vertical position is recomputed from the panel context's Y transformation
 * whenever the context, the price or that transformation changes, and every draw raises
 * BoundsChanged so owners can re-read Bounds.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Binding.Attributes;
using Core.Tools.Extensions;
using Mobile.Domain.Traders;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Chart.Trades.Drawing;
using Mobile.Droid.miriNex.Views.Chart.Trades.PendingOrders;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Positions.EntryPrice
{
    public class PositionDetailsView : TradeInformationViewBase, IViewWithBounds, IPriceTransformationChangedListener
    {
        /// <summary>
        /// Created once and shared by both layouts, so text set while compact is already in place
        /// when the view expands.
        /// </summary>
        private readonly DrawableText _drawablePips;
        private readonly DrawableText _drawableProfit;
        private readonly DrawableText _drawableSize;
        private readonly DrawableBitmap _drawableTradeSide;
        
        private bool _isExpanded;
        private IPanelContext? _panelContext;
        private TradeSide _tradeSide;
        private Color _color;

        public PositionDetailsView(Context context, IAttributeSet attributeSet)
            : base(context, attributeSet)
        {
            // All three text items use the same colour resource and the base class's
            // TextBoundsCache.
            var textColor = Resource.Color.text_positionDetails;
            _drawableSize = DrawableTextFactory.Create(textColor, TextBoundsCache);
            _drawablePips = DrawableTextFactory.Create(textColor, TextBoundsCache);
            _drawableProfit = DrawableTextFactory.Create(textColor, TextBoundsCache);
            _drawableTradeSide = new DrawableBitmap();
        }

        public string? Size
        {
            set
            {
                _drawableSize.Text = value;
                Invalidate();
            }
        }

        public TradeSide TradeSide
        {
            set
            {
                _tradeSide = value;
                // The arrow bitmap is reloaded on every assignment, even when the side has not
                // changed, and needs a non-null Context.
                _drawableTradeSide.SetBitmap(TradeSideToArrowImageConverter.ToBitmap(Context!, _tradeSide));
                Invalidate();
            }
        }

        public bool IsExpanded
        {
            set
            {
                // Skipping equal values avoids rebuilding DrawableItems when a binding re-sends
                // the same state.
                if (_isExpanded == value)
                    return;

                _isExpanded = value;
                RecreateDrawableItems();
                Invalidate();
            }
        }

        public string? Pips
        {
            set
            {
                _drawablePips.Text = value;
                Invalidate();
            }
        }

        public string? Profit
        {
            set
            {
                _drawableProfit.Text = value;
                Invalidate();
            }
        }

        [SetToNullAfterBinding]
        public IPanelContext? PanelContext
        {
            set
            {
                // Detaching from the old context before replacing it stops a replaced or cleared
                // context from still calling OnYTransformationChanged on this view.
                _panelContext?.PriceTransformationChangedEvent.RemoveListener(this);
                _panelContext = value;
                _panelContext?.PriceTransformationChangedEvent.AddListener(this, true);

                // Repositions at once because the new context may map prices differently; with a
                // null context the Y position becomes -1.
                UpdatePriceInPixel();
            }
        }
        
        public void OnYTransformationChanged()
        {
            UpdatePriceInPixel();
        }
        
        /// <summary>
        /// Left, top and height come from the last drawn rectangle, but the width is the whole
        /// view's Width rather than the rectangle's.
        /// </summary>
        public Bounds Bounds => Bounds.CreateByCoordinateAndSize(
            RectangleDrawResult.Bounds.Left, 
            RectangleDrawResult.Bounds.Top, 
            Width, 
            RectangleDrawResult.Bounds.Height);

        public Color Color
        {
            get => _color;
            set
            {
                _color = value;
                Invalidate();
            }
        }
        
        public event Action? BoundsChanged;

        /// <summary>
        /// Keeps the label level with the new price by converting it to a pixel row again.
        /// </summary>
        protected override void OnPriceChanged()
        {
            base.OnPriceChanged();
            
            UpdatePriceInPixel();
        }

        private void RecreateDrawableItems()
        {
            DrawableItems = CreateDrawableItems(Resources);
        }

        protected override IDrawableItem[] CreateDrawableItems(Android.Content.Res.Resources? resources)
        {
            // With no resources nothing is drawn; otherwise the mode picks one of two fixed item
            // sequences.
            return resources is null
                ? Array.Empty<IDrawableItem>()
                : _isExpanded ? CreateItemsForExpandedMode(resources)
                : CreateItemsForCompactMode(resources);
        }
        
        /// <summary>
        /// Five items: big margin, size, standard margin, arrow, small margin.
        /// </summary>
        private IDrawableItem[] CreateItemsForCompactMode(Android.Content.Res.Resources resources)
        {
            return new IDrawableItem[]
            {
                MarginFactory.CreateBig().ApplyResources(resources),
                _drawableSize.ApplyResources(resources),
                MarginFactory.CreateStandard().ApplyResources(resources),
                _drawableTradeSide.ApplyResources(resources),
                MarginFactory.CreateSmall().ApplyResources(resources),
            };
        }

        /// <summary>
        /// Thirteen items: same start as compact, but after the arrow a standard margin replaces
        /// the small one and is followed by a separator, the pips between big margins, another
        /// separator and the profit between big margins.
        /// </summary>
        private IDrawableItem[] CreateItemsForExpandedMode(Android.Content.Res.Resources resources)
        {
            return new IDrawableItem[]
            {
                MarginFactory.CreateBig().ApplyResources(resources),
                _drawableSize.ApplyResources(resources),
                MarginFactory.CreateStandard().ApplyResources(resources),
                _drawableTradeSide.ApplyResources(resources),
                MarginFactory.CreateStandard().ApplyResources(resources),
                DrawableSeparatorFactory.CreateForEntryPrice().ApplyResources(resources),
                MarginFactory.CreateBig().ApplyResources(resources),
                _drawablePips.ApplyResources(resources),
                MarginFactory.CreateBig().ApplyResources(resources),
                DrawableSeparatorFactory.CreateForEntryPrice().ApplyResources(resources),
                MarginFactory.CreateBig().ApplyResources(resources),
                _drawableProfit.ApplyResources(resources),
                MarginFactory.CreateBig().ApplyResources(resources),
            };
        }
        
        protected override Paint GetFillPaint()
        {
            // The fill is the only place the position colour appears, because no stroke paint is
            // supplied below.
            return PaintCache.Instance.GetImmutableFillPaint(Color);
        }

        protected override Paint? GetRectangleStrokePaint()
        {
            return null;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            // Raised after every draw, whether or not anything moved, since Bounds reads
            // RectangleDrawResult, which reflects the rectangle from drawing.
            BoundsChanged.Raise();
        }
        
        private void UpdatePriceInPixel()
        {
            var priceInPixel = GetPriceInPixel();
            SetPositionY(priceInPixel);
        }

        private float GetPriceInPixel()
        {
            var transformation = _panelContext?.YTransformation;
            // Falls back to -1 when there is no context or no transformation; the pixel value is
            // narrowed to float for SetPositionY.
            return transformation is null ? -1 : (float) transformation.GetPixelByPrice(Price);
        }
    }
}
