/*
 * Draws single-tick data as filled circles, one dot at the bid price and one at the ask price for
 * each visible record, and skips records where neither side is real. The paint keys and the radius
 * are fixed at construction.
 */
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Extensions;

namespace Mobile.Views.TrendBars
{
    public class TickT1DotsDrawer : Mobile.Views.TrendBars.ITrendBarsDrawer
    {
        private const float PointRadiusInDiu = 2f;

        private readonly Mobile.Views.Canvas.PaintKey _askPaintKey;

        private readonly Mobile.Views.Canvas.PaintKey _bidPaintKey;

        /// <summary>
        /// A radius of two units, converted once through ToPixels and shared by the bid and ask
        /// dots.
        /// </summary>
        private readonly float _pointRadiusInPixels = 2f.ToPixels().ToFloat();

        public TickT1DotsDrawer(Mobile.ViewModels.Chart.Colors.IChartColorConfiguration chartColorConfiguration)
        {
            // The stroke width is 0 and the fill type is FillAndStroke; the size of each dot is
            // set by the radius passed to each DrawCircle call.
            _bidPaintKey = new Mobile.Views.Canvas.PaintKey(chartColorConfiguration.TickT1DotsBidChartStroke, 0f, Mobile.Views.Canvas.FillType.FillAndStroke, useAntialiasing: true);
            _askPaintKey = new Mobile.Views.Canvas.PaintKey(chartColorConfiguration.TickT1DotsAskChartStroke, 0f, Mobile.Views.Canvas.FillType.FillAndStroke, useAntialiasing: true);
        }

        public void Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs)
        {
            Mobile.Views.Canvas.IPixelCanvas canvas = drawingArgs.Canvas;
            int maxVisibleIndex = drawingArgs.ViewPort.MaxVisibleIndex;
            Mobile.ViewModels.Chart.IYTransformation yTransformation = drawingArgs.YTransformation;
            Mobile.ViewModels.Chart.ChartXCoordinate xCoordinate = drawingArgs.ViewPort.XCoordinate;
            int index = xCoordinate.Index;
            Mobile.ViewModels.Chart.IDateTimeTransformation dateTimeTransformation = drawingArgs.DateTimeTransformation;
            Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager dataManager = drawingArgs.UIThreadDataManager;
            checked
            {
                // The last index is the smaller of the viewport's MaxVisibleIndex and the last
                // record, so a viewport wider than the data stops at the end of the series.
                // Example: MaxVisibleIndex 500 with 320 records stops at 319.
                int lastIndex = System.Math.Min(maxVisibleIndex, dataManager.RecordCount - 1);
                for (int i = index; i <= lastIndex; i++)
                {
                    bool isRealBid = dataManager.IsRealBid[i];
                    bool isRealAsk = dataManager.IsRealAsk[i];
                    if (!isRealBid && !isRealAsk)
                    {
                        continue;
                    }
                    float x = drawingArgs.DateTimeTransformationCalculator.GetPixelByIndex(dateTimeTransformation, (double)i).ToFloat();
                    double bid = dataManager.Open[i];
                    double ask = dataManager.Ask[i];
                    float bidY = yTransformation.GetPixelByPrice(bid).ToFloat();
                    // The bid dot depends on the IsRealBid flag alone, while the ask dot also
                    // needs a non-NaN price before its y is computed.
                    if (isRealBid)
                    {
                        canvas.DrawCircle(x, bidY, _pointRadiusInPixels, _bidPaintKey);
                    }
                    if (isRealAsk && !double.IsNaN(ask))
                    {
                        float askY = yTransformation.GetPixelByPrice(ask).ToFloat();
                        canvas.DrawCircle(x, askY, _pointRadiusInPixels, _askPaintKey);
                    }
                }
            }
        }

        void Mobile.Views.TrendBars.ITrendBarsDrawer.Draw(in Mobile.Views.TrendBars.DrawingArgs drawingArgs) { Draw(in drawingArgs); }
    }
}
