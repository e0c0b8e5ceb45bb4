/*
 * Fills a pitchfork model's levels from a drawing, and re-adjusts them from the model alone.
 */
using Mobile.Domain.Drawings.Pitchfork;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Panels.Drawings;
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using System.Linq;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork
{
    public interface IPitchforkLevelsService
    {
        /// <summary>
        /// Takes the source drawing to fill the levels.
        /// </summary>
        void UpdateRenderingModel(IPitchforkRenderingModel pitchforkRenderingModel, IUIThreadPitchfork sourceDrawing);
        /// <summary>
        /// Takes no drawing or transformations, only the model.
        /// </summary>
        void AdjustLevels(IPitchforkRenderingModel pitchforkRenderingModel);
    }
}
