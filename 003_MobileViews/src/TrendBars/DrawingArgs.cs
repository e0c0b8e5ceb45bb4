/*
 * Carries everything a trend-bar drawer needs for one draw pass: the viewport, zoom, read-only
 * data, the x and y pixel transformations, the canvas and a fling flag. Drawers take it by in
 * reference and read its get-only properties.
 */
namespace Mobile.Views.TrendBars
{
    public struct DrawingArgs
    {
        /// <summary>
        /// Stores each argument as given, with no null checks; a default instance leaves every
        /// reference null and IsInFlingMode false.
        /// </summary>
        public DrawingArgs(Mobile.ViewModels.Chart.Context.ViewPort.IViewPort viewPort, Mobile.ViewModels.Chart.IZoomParameters zoomParameters, Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager uiThreadDataManager, Mobile.ViewModels.Chart.IDateTimeTransformation dateTimeTransformation, Mobile.ViewModels.Chart.IYTransformation yTransformation, bool isInFlingMode, Mobile.Views.Canvas.IPixelCanvas canvas, Mobile.ViewModels.Chart.IDateTimeTransformationCalculator dateTimeTransformationCalculator)
        {
            ViewPort = viewPort;
            ZoomParameters = zoomParameters;
            UIThreadDataManager = uiThreadDataManager;
            DateTimeTransformation = dateTimeTransformation;
            YTransformation = yTransformation;
            IsInFlingMode = isInFlingMode;
            Canvas = canvas;
            DateTimeTransformationCalculator = dateTimeTransformationCalculator;
        }

        public Mobile.ViewModels.Chart.Context.ViewPort.IViewPort ViewPort { get; }

        public Mobile.ViewModels.Chart.IZoomParameters ZoomParameters { get; }

        public Mobile.AlgoModel.DataManager.IUIThreadReadOnlyDataManager UIThreadDataManager { get; }

        /// <summary>
        /// The drawers pass this to DateTimeTransformationCalculator.GetPixelByIndex together with
        /// a record index to get an x pixel.
        /// </summary>
        public Mobile.ViewModels.Chart.IDateTimeTransformation DateTimeTransformation { get; }

        public Mobile.ViewModels.Chart.IYTransformation YTransformation { get; }

        public bool IsInFlingMode { get; }

        public Mobile.Views.Canvas.IPixelCanvas Canvas { get; }

        public Mobile.ViewModels.Chart.IDateTimeTransformationCalculator DateTimeTransformationCalculator { get; }
    }
}
