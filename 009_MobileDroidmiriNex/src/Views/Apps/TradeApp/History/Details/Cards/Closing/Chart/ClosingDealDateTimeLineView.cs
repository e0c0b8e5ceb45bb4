using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context.ViewPort;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing.Chart
{
    /// <summary>
    /// Time axis under the closing-deal chart: once the chart has drawn its data, the user times at
    /// the left edge, the middle and the right edge of the chart's time range.
    /// </summary>
    public class ClosingDealDateTimeLineView : View
    {
        private const int LabelCount = 3;
        private readonly Paint _textPaint = new() { AntiAlias = true };
        private bool _isDataLoaded;

        public ClosingDealDateTimeLineView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public float TextSize
        {
            get => _textPaint.TextSize;
            set => _textPaint.TextSize = value;
        }

        public IViewPort ViewPort { get; set; }

        public IDateTimeTransformationCalculator DateTimeTransformationCalculator { get; set; }

        public ZoomParameters ZoomParameters { get; set; }

        public DateTimeTransformation DateTimeTransformation { get; set; }

        public bool IsDataLoaded
        {
            get => _isDataLoaded;
            set
            {
                _isDataLoaded = value;
                Invalidate();
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            if (!IsDataLoaded || DateTimeTransformationCalculator == null || DateTimeTransformation == null || Width == 0)
                return;

            _textPaint.Color = this.GetMaterialColor(Resource.Attribute.colorOnSurfaceVariant);
            var y = Height / 2f + TextSize / 2f;
            for (var i = 0; i < LabelCount; i++)
            {
                var x = (float)Width * i / (LabelCount - 1);
                var time = DateTimeTransformationCalculator.UtcToUserTime(DateTimeTransformationCalculator.GetDateTimeByPixel(DateTimeTransformation, x));
                var text = time.ToString("HH:mm");
                var textWidth = _textPaint.MeasureText(text);
                // The first label starts at the left edge, the last one ends at the right edge.
                var left = i == 0 ? 0 : i == LabelCount - 1 ? Width - textWidth : x - textWidth / 2;
                canvas.DrawText(text, left, y, _textPaint);
            }
        }
    }
}
