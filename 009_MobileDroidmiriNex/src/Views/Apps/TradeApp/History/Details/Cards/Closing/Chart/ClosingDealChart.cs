/*
 * Draws a closed deal's price snapshot. On each draw it maps prices to pixels from MinMax and the
 * canvas height, and derives a bar width from the canvas width and TrendBarsCount. It then draws
 * the trend bars, a line and triangles through the deal points, and passes the points to the
 * balloon view. Every input is a property set from outside, and nothing is drawn until
 * IsDataLoaded is true. The XAxis view receives the same zoom and date transform on each draw, so
 * its labels sit under the bars.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Core.Binding.Attributes;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Application.Themes;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TrendBars;
using Mobile.Domain.User;
using Mobile.Droid.miriNex.CanvasImplementation;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.Views.Canvas;
using static Mobile.Infrastructure.CommonInfrastructureServices;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context.ViewPort;
using Mobile.Views.ClosingDealChart;
using Mobile.Views.TrendBars;
using System.Collections.Generic;
using System.Linq;
using Mobile.Droid.miriNex.Services;
using Mobile.Droid.Infrastructure;
using Mobile.Infrastructure;
using PointF = Core.Tools.Chart.PointF;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details.Cards.Closing.Chart
{
    [Register("ctrader.ClosingDealChart")]
    public class ClosingDealChart : ViewWithLogs
    {
        private ITrendBarsDrawer? _currentTrendBarsDrawer;
        private bool _isDataLoaded;
        private bool _isDisposed;
        /// <summary>
        /// Both text-bounds caches live as long as the view and go to every AndroidPixelCanvas
        /// built in OnDraw, so measurements carry over from one redraw to the next.
        /// </summary>
        private readonly Dictionary<StringPaintKeyKey, Rect> _maxTextBoundsCache = new();
        private readonly Dictionary<StringPaintKeyKey, Rect> _textBoundsCache = new();

        public ClosingDealChart(Context context, IAttributeSet? attrs = default) : base(context, attrs)
        {
        }

        public bool IsDataLoaded
        {
            get => _isDataLoaded;
            // Only a true value requests a redraw, and Invalidate just schedules it. Properties
            // assigned after this, in the same UI-thread pass, are still in place when OnDraw
            // runs.
            set
            {
                _isDataLoaded = value;
                if (IsDataLoaded)
                {
                    Invalidate();
                }
            }
        }

        [SetToNullAfterBinding]
        public IUIThreadDataManager? UIThreadDataManager { get; set; }

        public TimeFrame? TimeFrame { get; set; }

        [SetToNullAfterBinding]
        public IViewPort? ViewPort { get; set; }

        public MinMax? MinMax { get; set; }

        public int TrendBarsCount { get; set; }

        public bool DealHasProfit { get; set; }

        public ClosingDealDateTimeLineView? XAxis { get; set; }

        [SetToNullAfterBinding]
        public IUserTimeOffsetService? UserTimeOffsetService { get; set; }

        [SetToNullAfterBinding]
        public IDateTimeTransformationCalculator? DateTimeTransformationCalculator { get; set; }

        public ClosingDealChartBalloons? ClosingDealChartBalloons { get; set; }

        [SetToNullAfterBinding]
        public List<IClosingDealChartPointViewModel>? Points { get; set; }

        protected sealed override void OnDraw(Canvas? canvas)
        {
            // OnDraw dereferences the other inputs with '!', so IsDataLoaded must not become true
            // before MinMax, TimeFrame, ViewPort, UIThreadDataManager, XAxis, Points, the
            // calculator and the balloons are assigned.
            if (!IsDataLoaded || canvas == null || _isDisposed)
            {
                return;
            }

            IYTransformation priceTransformation = DroidInfrastructureServices.YTransformationCalculationService.Calculate(MinMax, canvas.Height);
            float trendBarWidth = DroidInfrastructureServices.ClosingDealChartBarWidthCalculator.Calculate(canvas.Width, TrendBarsCount);
            // The three zoom values scale with the bar width. For example, a width of 12 px gives
            // 120, 60 and 12.
            ZoomParameters zoomParameters = new(10f * trendBarWidth, 5f * trendBarWidth, 1f * trendBarWidth);
            DateTimeTransformation dateTimeTransformation = new(default, UIThreadDataManager!.RecordCount, zoomParameters, UIThreadDataManager.RecordCount);
            _currentTrendBarsDrawer = CommonInfrastructureServices.TrendBarDrawerFactory.Create(ChartPlotType.ClosingDealSnapshot, Theme.System, new StandardTimeFramePeriod(TimeFrame!.Value));
            AndroidPixelCanvas pixelCanvas = new(canvas, Context!, _maxTextBoundsCache, _textBoundsCache);
            DrawingArgs drawingArgs = new(ViewPort!, zoomParameters, UIThreadDataManager, dateTimeTransformation, priceTransformation, false, pixelCanvas, DateTimeTransformationCalculator!);
            // The axis view shares this draw's zoom and transform instances, so its labels use the
            // same pixel mapping as the bars.
            XAxis!.ZoomParameters = zoomParameters;
            XAxis.DateTimeTransformation = dateTimeTransformation;
            XAxis.IsDataLoaded = true;
            _currentTrendBarsDrawer?.Draw(ref drawingArgs);
            // Each point's Time and Price go through the same transforms as the bars. Order is
            // kept, so points[i] is the pixel position of Points[i], and the triangle drawer below
            // depends on that pairing.
            PointF[] points = Points!.Select(point => new PointF((float)DateTimeTransformationCalculator!.GetPixelByDateTime(dateTimeTransformation, point.Time), (float)priceTransformation.GetPixelByPrice(point.Price))).ToArray();
            Android.Graphics.Color buyColor = this.GetMaterialColor(Resource.Color.dealDetailsLightBlue);
            Android.Graphics.Color sellColor = this.GetMaterialColor(Resource.Color.dealChartRed);
            // The line and triangles use one colour for the whole deal: the buy colour when
            // DealHasProfit is true, otherwise the sell colour. The balloons receive both colours.
            Android.Graphics.Color lineColor = DealHasProfit ? buyColor : sellColor;
            ClosingDealChartLineDrawer.Draw(trendBarWidth, pixelCanvas, points, lineColor.AsArgb(), Argb.From(70, 255, 255, 255));
            ClosingDealChartTrianglesDrawer.Draw(Points!, points, pixelCanvas, lineColor.AsArgb(), Argb.From(70, 255, 255, 255), trendBarWidth);
            ClosingDealChartBalloons!.AddBalloons(Points!, DateTimeTransformationCalculator!, dateTimeTransformation, priceTransformation, buyColor, sellColor);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag is set before base disposal, so any OnDraw that arrives afterwards returns
            // at the guard.
            _isDisposed = true;

            if (disposing)
            {
                _currentTrendBarsDrawer = null;
            }

            base.Dispose(disposing);
        }
    }
}
