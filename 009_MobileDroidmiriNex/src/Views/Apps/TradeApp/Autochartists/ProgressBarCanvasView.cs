/*
 * Draws a row of ten segments: the first Value segments use one theme colour and the rest use
 * another. Nothing is drawn while Value is null. Segment and gap widths are fractions of the view
 * width, recomputed whenever the size changes, and setting a new Value invalidates the view so
 * OnDraw repaints.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Autochartists
{
    [Register("mirinex.ProgressBarCanvasView")]
    public class ProgressBarCanvasView : View
    {
        private const int Count = 10;
        /// <summary>
        /// Each segment takes 7% of the width and each gap 3.3%. Ten segments end at 0.103 × 9 +
        /// 0.07 = 0.997 of the width.
        /// </summary>
        private const float ItemPart = 0.07f;
        private const float SeparatorPart = 0.033f;
        
        private int _height;
        private float _itemWidth;
        private float _itemWithSeparatorWidth;
        private int _width;
        private int? _value;
        
        public ProgressBarCanvasView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
           
        }

        protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
        {
            base.OnSizeChanged(width, height, oldWidth, oldHeight);
            _width = width;
            _height = height;
            
            // Cached here so OnDraw does no size maths; until the first size change both widths
            // are zero.
            _itemWidth = ItemPart * _width;
            _itemWithSeparatorWidth = (ItemPart + SeparatorPart) * _width;
        }

        protected override void OnDraw(Canvas? canvas)
        {
            base.OnDraw(canvas);

            if (!_value.HasValue)
            {
                return;
            }
            
            if (canvas == null)
            {
                return;
            }

            for (var i = 0; i < Count; i++)
            {
                // Example with width 1000: the segment is 70 px wide and the step is 103 px, so
                // segment 3 spans 309 to 379.
                var start = _itemWithSeparatorWidth * i;
                var rectangle = new RectF(start, 0, start + _itemWidth, _height);
                
                // With Value 4, segments 0–3 get the first colour and 4–9 the second. A Value
                // above 10 fills every segment, and zero or below fills none.
                var paint = i < _value.Value
                    ? PaintCache.Instance.GetImmutableFillPaint(
                        this.GetMaterialColor(Resource.Attribute.mtrl_transparent_light_element_5))
                    : PaintCache.Instance.GetImmutableFillPaint(
                        this.GetMaterialColor(Resource.Attribute.mtrl_transparent_light_accent_5));
                
                canvas.DrawRect(rectangle, paint);
            }
        }

        public int? Value
        {
            get => _value;
            set
            {
                // An unchanged value skips Invalidate, so no redundant redraw is requested.
                if (_value == value)
                {
                    return;
                }
                
                _value = value;

                Invalidate();
            }
        }
    }
}
