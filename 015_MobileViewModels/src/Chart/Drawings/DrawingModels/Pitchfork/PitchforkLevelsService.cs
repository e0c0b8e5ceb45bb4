/*
 * Builds and positions the level lines of a pitchfork. Each level is a pair of rays that start at
 * points offset from the D dot by plus or minus the level percentage times the D-to-C vector, and
 * both rays point in the frame's direction. UpdateRenderingModel replaces the whole Levels array
 * from the drawing's levels. AdjustLevels only moves the existing rays, so it has to run after any
 * change to C, D or the frame direction.
 */
using Core.Container;
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Panels.Drawings;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    [Export(InstanceKind.Singleton, typeof(IPitchforkLevelsService))]
    public class PitchforkLevelsService : IPitchforkLevelsService
    {
        private readonly IIsRayTappedService _isRayTappedService;
        private readonly ILineParametersFactory _lineParametersFactory;

        public PitchforkLevelsService(ILineParametersFactory lineParametersFactory,
            IIsRayTappedService isRayTappedService)
        {
            _lineParametersFactory = lineParametersFactory;
            _isRayTappedService = isRayTappedService;
        }

        public void UpdateRenderingModel(IPitchforkRenderingModel pitchforkRenderingModel,
            IUIThreadPitchfork sourceDrawing)
        {
            pitchforkRenderingModel.Levels = sourceDrawing.Levels.Select(l => CreateLevelRenderingModel(pitchforkRenderingModel, l)).ToArray();
        }

        public void AdjustLevels(IPitchforkRenderingModel pitchforkRenderingModel)
        {
            foreach (var level in pitchforkRenderingModel.Levels)
            {
                AdjustLevel(level, pitchforkRenderingModel);
            }
        }

        /// <summary>
        /// Both rays share the single line parameters value created from the drawing level, so they
        /// are styled the same.
        /// </summary>
        private IObliqueLevelRenderingModel CreateLevelRenderingModel(IPitchforkRenderingModel pitchforkRenderingModel,
            UIThreadDrawingLevel drawingLevel)
        {
            var lineParameters = _lineParametersFactory.CreateFromDrawingLevel(drawingLevel);
            var obliqueLevelRenderingModel = new ObliqueLevelRenderingModel(drawingLevel.Percentage, _isRayTappedService)
            {
                NegativeRayShape = { LineParameters = lineParameters },
                PositiveRayShape = { LineParameters = lineParameters }
            };

            // Positions the new level right away, so a freshly built model never shows rays at
            // default positions.
            AdjustLevel(obliqueLevelRenderingModel, pitchforkRenderingModel);

            return obliqueLevelRenderingModel;
        }

        /// <summary>
        /// Example: with C at (300, 200), D at (200, 300) and percentage 0.5, delta is (50, -50),
        /// so the positive ray starts at (250, 250) and the negative ray at (150, 350). A
        /// percentage of 0 puts both starts on D, and 1 puts the positive start on C.
        /// </summary>
        private static void AdjustLevel(IObliqueLevelRenderingModel level, IPitchforkRenderingModel pitchforkRenderingModel)
        {
            var percentage = level.Percentage;
            var cCoordinates = pitchforkRenderingModel.CDotShape.PixelCoordinates;
            var dCoordinates = pitchforkRenderingModel.DDotShape.PixelCoordinates;
            var delta = (cCoordinates - dCoordinates) * percentage;
            var newPositiveCoordinates = dCoordinates + delta;
            var newNegativeCoordinates = dCoordinates - delta;

            level.PositiveRayShape.StartPixelCoordinates = newPositiveCoordinates;
            level.PositiveRayShape.Direction = pitchforkRenderingModel.PitchforkFrameShape.Direction;

            level.NegativeRayShape.StartPixelCoordinates = newNegativeCoordinates;
            level.NegativeRayShape.Direction = pitchforkRenderingModel.PitchforkFrameShape.Direction;
        }
    }
}
