/*
 * Draws single-tick data as short vertical marks for both the bar and the candle plot types. At
 * each visible record's x it places one mark at the bid price and one at the ask price, each as
 * wide as the current bar width. Records with neither a real bid nor a real ask are skipped, and
 * the whole pass runs inside a SystemTrace.Measure scope.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.AlgoModel.DataManager;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Extensions;

namespace Mobile.Views.TrendBars
{
    public class TickT1CandlesAndBarsDrawer : Mobile.Views.TrendBars.ITrendBarsDrawer
    {
        private const float ThicknessInDiu = 1f;

        private readonly Mobile.ViewModels.Chart.Colors.IChartColorConfiguration _configuration;

        /// <summary>
        /// Half the length of each mark, computed once from one unit through ToPixels; each mark
        /// extends this far above and below its price.
        /// </summary>
        private readonly float _thicknessInPixels = 1f.ToPixels().ToFloat();

        public TickT1CandlesAndBarsDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration chartColorConfiguration)
        {
            _configuration = chartColorConfiguration;
        }

        public void Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs)
        {
            using (Core.Tools.Performance.SystemTrace.Measure())
            {
                Mobile.ViewModels.Chart.IYTransformation yTransformation = drawingArgs.YTransformation;
                Mobile.ViewModels.Chart.Context.ViewPort.IViewPort viewPort = drawingArgs.ViewPort;
                int index = viewPort.XCoordinate.Index;
                Mobile.Views.Canvas.IPixelCanvas canvas = drawingArgs.Canvas;
                Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager dataManager = drawingArgs.UIThreadDataManager;
                float width = drawingArgs.ZoomParameters.BarWidthPixels.ToFloat();
                // Clamping to RecordCount - 1 keeps the loop inside the series when the viewport
                // reaches beyond the data. With no records the bound is -1, so the loop does not
                // run for any start index of 0 or more.
                int lastIndex = Math.Min(viewPort.MaxVisibleIndex, checked(dataManager.RecordCount - 1));
                // The paint keys are rebuilt on each call because their stroke width follows
                // ZoomParameters.BarWidthPixels; antialiasing is off.
                Mobile.Views.Canvas.PaintKey bidPaintKey = new Mobile.Views.Canvas.PaintKey(_configuration.BidPriceChartLine, width, Mobile.Views.Canvas.FillType.Stroke, useAntialiasing: false);
                Mobile.Views.Canvas.PaintKey askPaintKey = new Mobile.Views.Canvas.PaintKey(_configuration.AskPriceChartLine, width, Mobile.Views.Canvas.FillType.Stroke, useAntialiasing: false);
                checked
                {
                    for (int i = index; i <= lastIndex; i++)
                    {
                        bool isRealBid = dataManager.IsRealBid[i];
                        bool isRealAsk = dataManager.IsRealAsk[i];
                        if (!isRealBid && !isRealAsk)
                        {
                            continue;
                        }
                        double realBid = dataManager.Open[i];
                        double ask = dataManager.Ask[i];
                        float x = drawingArgs.DateTimeTransformationCalculator.GetPixelByIndex(drawingArgs.DateTimeTransformation, (double)i).ToFloat();
                        // bidY is computed whenever either side is real but is used only when the
                        // bid is, and the ask mark also needs a non-NaN price. Example: if the
                        // thickness comes to 2 pixels and bidY is 300, the mark runs from 298 to
                        // 302.
                        float bidY = yTransformation.GetPixelByPrice(realBid).ToFloat();
                        if (isRealBid)
                        {
                            canvas.DrawLine(x, bidY - _thicknessInPixels, x, bidY + _thicknessInPixels, bidPaintKey);
                        }
                        if (isRealAsk && !double.IsNaN(ask))
                        {
                            float askY = yTransformation.GetPixelByPrice(ask).ToFloat();
                            canvas.DrawLine(x, askY - _thicknessInPixels, x, askY + _thicknessInPixels, askPaintKey);
                        }
                    }
                }
            }
        }

        void Mobile.Views.TrendBars.ITrendBarsDrawer.Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs) { Draw(in drawingArgs); }
    }
}
