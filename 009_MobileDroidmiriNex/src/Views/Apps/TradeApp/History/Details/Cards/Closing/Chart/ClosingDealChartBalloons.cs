/*
 * Builds one price label per closing-deal point and remembers the point's pixel position, computed
 * from the time and price transformations passed in. Each call to AddBalloons replaces the
 * previous labels. When NeedsManualLayout is set, OnLayout places each label centred above its
 * point and keeps it inside the frame horizontally; otherwise the FrameLayout places its children
 * itself.
 */
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;
using Mobile.ViewModels.Chart;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing.Chart
{
    /// <summary>
    /// The price balloons over the closing-deal chart: one label per deal point, at the point's
    /// place on the chart, in the colour of its side. With NeedsManualLayout the balloons are placed
    /// at those points instead of by the frame's gravity.
    /// </summary>
    public class ClosingDealChartBalloons : FrameLayout
    {
        /// <summary>
        /// OnLayout reads these positions, so this list must stay in step with the child views.
        /// </summary>
        private readonly List<(TextView Balloon, float X, float Y)> _balloons = new();

        public ClosingDealChartBalloons(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        /// <summary>
        /// Pixel size, read only when a balloon is created; changing it later leaves existing
        /// balloons as they are.
        /// </summary>
        public float TextSize { get; set; } = 30;

        public bool NeedsManualLayout { get; set; }

        public void AddBalloons(List<IClosingDealChartPointViewModel> points, IDateTimeTransformationCalculator dateTimeTransformationCalculator,
            DateTimeTransformation dateTimeTransformation, IYTransformation priceTransformation, Color buyColor, Color sellColor)
        {
            // Clearing both the children and the list stops a second call from stacking balloons.
            RemoveAllViews();
            _balloons.Clear();

            foreach (var point in points)
            {
                var balloon = new TextView(Context) { Text = point.Price.ToString(CultureInfo.CurrentCulture) };
                balloon.SetTextSize(ComplexUnitType.Px, TextSize);
                // Any side other than Buy gets the sell colour.
                balloon.SetTextColor(point.TradeSide == TradeSide.Buy ? buyColor : sellColor);

                var x = (float)dateTimeTransformationCalculator.GetPixelByDateTime(dateTimeTransformation, point.Time);
                var y = (float)priceTransformation.GetPixelByPrice(point.Price);
                _balloons.Add((balloon, x, y));
                AddView(balloon, new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
            }

            // The new children must be measured before OnLayout can use their sizes.
            RequestLayout();
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            if (!NeedsManualLayout)
            {
                base.OnLayout(changed, left, top, right, bottom);
                return;
            }

            // Each balloon sits centred above its point, kept inside the frame.
            foreach (var (balloon, x, y) in _balloons)
            {
                var width = balloon.MeasuredWidth;
                var height = balloon.MeasuredHeight;
                // With a frame 200 px wide and a balloon 60 px wide, x = 10 gives -20, clamped to
                // 0, and x = 190 gives 160, clamped to 140; Max(0, …) keeps the bound non-negative
                // when the balloon is wider than the frame.
                var balloonLeft = (int)System.Math.Clamp(x - width / 2f, 0, System.Math.Max(0, right - left - width));
                // The balloon's bottom sits on the point; near the top edge it is pushed down to
                // 0.
                var balloonTop = (int)System.Math.Max(0, y - height);
                balloon.Layout(balloonLeft, balloonTop, balloonLeft + width, balloonTop + height);
            }
        }
    }
}
