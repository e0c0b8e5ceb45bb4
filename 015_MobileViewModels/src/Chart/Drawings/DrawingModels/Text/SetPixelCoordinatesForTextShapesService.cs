/*
 * Lays out all handles of a text frame from its two opposite corners A and C. B and D take the
 * remaining corners, A1, B1, C1 and D1 sit at the side midpoints, O sits at the centre, and the
 * frame shape receives A and C. The corner pair that GetPixelCoordinatesForTextService returns
 * matches these two parameters.
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

[Export]
public sealed class SetPixelCoordinatesForTextShapesService : ISetPixelCoordinatesForTextShapesService
{
    public void SetPixelCoordinatesForPoints(
        ITextRenderingModel textRenderingModel, PixelCoordinates aPixelCoordinates,
        PixelCoordinates cPixelCoordinates
    )
    {
        // Example: A (10,20) and C (110,80) give B (10,80), D (110,20), A1 (10,50), B1 (60,80), C1
        // (110,50), D1 (60,20) and O (60,50).
        var bPixelCoordinates = new PixelCoordinates(aPixelCoordinates.X, cPixelCoordinates.Y);
        var dPixelCoordinates = new PixelCoordinates(cPixelCoordinates.X, aPixelCoordinates.Y);
        PixelCoordinates a1PixelCoordinates = (aPixelCoordinates + bPixelCoordinates) / 2;
        PixelCoordinates b1PixelCoordinates = (bPixelCoordinates + cPixelCoordinates) / 2;
        PixelCoordinates c1PixelCoordinates = (cPixelCoordinates + dPixelCoordinates) / 2;
        PixelCoordinates d1PixelCoordinates = (dPixelCoordinates + aPixelCoordinates) / 2;

        // Every handle is rewritten on each call, so all of them stay consistent with A and C
        // whichever handle was dragged.
        textRenderingModel.ADotShape.PixelCoordinates = aPixelCoordinates;
        textRenderingModel.A1DotShape.PixelCoordinates = a1PixelCoordinates;
        textRenderingModel.BDotShape.PixelCoordinates = bPixelCoordinates;
        textRenderingModel.B1DotShape.PixelCoordinates = b1PixelCoordinates;
        textRenderingModel.CDotShape.PixelCoordinates = cPixelCoordinates;
        textRenderingModel.C1DotShape.PixelCoordinates = c1PixelCoordinates;
        textRenderingModel.DDotShape.PixelCoordinates = dPixelCoordinates;
        textRenderingModel.D1DotShape.PixelCoordinates = d1PixelCoordinates;
        textRenderingModel.ODotShape.PixelCoordinates = (aPixelCoordinates + cPixelCoordinates) / 2;
        textRenderingModel.TextFrameShape.APixelCoordinates = aPixelCoordinates;
        textRenderingModel.TextFrameShape.CPixelCoordinates = cPixelCoordinates;
    }
}
