/*
 * Renders a pitchfork drawing by calling three injected renderers in a fixed paint order, after a
 * bounds check that also guards the levels renderer, which makes no such check itself.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.Pitchfork;
using Mobile.Views.Drawings.ShapeRenderers;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings;

/// <summary>
/// A pitchfork: the shaded levels, the frame over them, then the four handle dots on top.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IPitchforkRenderer))]
public sealed class PitchforkRenderer : IPitchforkRenderer
{
    private readonly IDotShapeRenderer _dotShapeRenderer;
    private readonly IObliqueLevelsRenderer _obliqueLevelsRenderer;
    private readonly IPitchforkFrameRenderer _pitchforkFrameRenderer;

    public PitchforkRenderer(IPitchforkFrameRenderer pitchforkFrameRenderer, IObliqueLevelsRenderer obliqueLevelsRenderer, IDotShapeRenderer dotShapeRenderer)
    {
        _pitchforkFrameRenderer = pitchforkFrameRenderer;
        _obliqueLevelsRenderer = obliqueLevelsRenderer;
        _dotShapeRenderer = dotShapeRenderer;
    }

    public void Render(IPitchforkRenderingModel renderingModel, in DrawingsRendererArgs drawingArgs)
    {
        if (!drawingArgs.PixelCanvas.IsVisibleOnCanvas(renderingModel.RenderingBounds))
            return;

        // Any selected part marks the whole drawing as selected for the dots; the frame is passed
        // only its own IsSelected flag.
        var isEntireModelSelected = renderingModel.SelectedShape is not null;
        var isLocked = renderingModel.IsLocked;

        // A null Levels list is passed as an empty array, from which the levels renderer returns
        // at once; levels go first so that the frame lines paint over the shaded bands.
        _obliqueLevelsRenderer.Render(renderingModel.Levels ?? Array.Empty<IObliqueLevelRenderingModel>(), renderingModel.OpacityPercent, drawingArgs);
        _pitchforkFrameRenderer.Render(renderingModel.PitchforkFrameShape, drawingArgs, renderingModel.PitchforkFrameShape.IsSelected, isLocked);

        // Each dot gets the shared whole-drawing selection and lock flags, with its own IsSelected
        // as the active flag.
        _dotShapeRenderer.Render(renderingModel.ADotShape, drawingArgs, isEntireModelSelected, renderingModel.ADotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.BDotShape, drawingArgs, isEntireModelSelected, renderingModel.BDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.CDotShape, drawingArgs, isEntireModelSelected, renderingModel.CDotShape.IsSelected, isLocked);
        _dotShapeRenderer.Render(renderingModel.DDotShape, drawingArgs, isEntireModelSelected, renderingModel.DDotShape.IsSelected, isLocked);
    }
}
