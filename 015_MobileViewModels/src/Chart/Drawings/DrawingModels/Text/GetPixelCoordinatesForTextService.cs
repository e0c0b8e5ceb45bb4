/*
 * Works out where the two opposite corners A and C of a text frame should go when one of its
 * handles is dragged to newCoordinates, and returns them for the caller to apply.
 * SetPixelCoordinatesForPoints derives every other handle from A and C: B at (A.X, C.Y), D at
 * (C.X, A.Y), the 1-suffixed dots at side midpoints and O at the centre. So each case here only
 * decides which coordinates of A and C the dragged handle controls. Shapes are matched by
 * reference, and a shape that matches no handle yields (null, null).
 */
using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

[Export]
public sealed class GetPixelCoordinatesForTextService : IGetPixelCoordinatesForTextService
{
    public (PixelCoordinates? Acoordinates, PixelCoordinates? Ccoordinates) CalculatePixelCoordinates(
        ITextRenderingModel textRenderingModel, IShape shape, PixelCoordinates newCoordinates
    )
    {
        PixelCoordinates? aPixelCoordinates = null;
        PixelCoordinates? cPixelCoordinates = null;

        // This test stands apart from the else-if chain below, so its result is kept as long as O
        // is none of the shapes compared there. Dragging O shifts both corners by the same delta,
        // which moves the frame without resizing it.
        if (shape == textRenderingModel.ODotShape)
        {
            PixelDelta movingDelta = newCoordinates - textRenderingModel.ODotShape.PixelCoordinates;

            aPixelCoordinates = textRenderingModel.ADotShape.PixelCoordinates + movingDelta;
            cPixelCoordinates = textRenderingModel.CDotShape.PixelCoordinates + movingDelta;
        }

        // Dragging the frame body measures the delta from the frame's centre rather than from a
        // dot, then translates both corners by it.
        if (shape == textRenderingModel.TextFrameShape)
        {
            PixelDelta movingDelta = newCoordinates - textRenderingModel.TextFrameShape.CenterPixelCoordinates;

            aPixelCoordinates = textRenderingModel.ADotShape.PixelCoordinates + movingDelta;
            cPixelCoordinates = textRenderingModel.CDotShape.PixelCoordinates + movingDelta;
        }
        else if (shape == textRenderingModel.ADotShape)
        {
            aPixelCoordinates = newCoordinates;
            cPixelCoordinates = textRenderingModel.CDotShape.PixelCoordinates;
        }
        else if (shape == textRenderingModel.A1DotShape)
        {
            aPixelCoordinates = new PixelCoordinates(
                newCoordinates.X, textRenderingModel.ADotShape.PixelCoordinates.Y);
            cPixelCoordinates = textRenderingModel.CDotShape.PixelCoordinates;
        }
        else if (shape == textRenderingModel.BDotShape)
        {
            // B is (A.X, C.Y), so its X delta goes to A and its Y delta to C. Example: with A
            // (10,20) and C (110,80), B sits at (10,80). Dragging B to (0,90) gives delta
            // (-10,10), A (0,20) and C (110,90), so the rebuilt B lands at (0,90).
            PixelDelta movingDelta = newCoordinates - textRenderingModel.BDotShape.PixelCoordinates;

            aPixelCoordinates = new PixelCoordinates(
                (textRenderingModel.ADotShape.PixelCoordinates + movingDelta).X,
                textRenderingModel.ADotShape.PixelCoordinates.Y);
            cPixelCoordinates = new PixelCoordinates(textRenderingModel.CDotShape.PixelCoordinates.X,
                (textRenderingModel.CDotShape.PixelCoordinates + movingDelta).Y);
        }
        else if (shape == textRenderingModel.B1DotShape)
        {
            aPixelCoordinates = textRenderingModel.ADotShape.PixelCoordinates;
            cPixelCoordinates = new PixelCoordinates(textRenderingModel.CDotShape.PixelCoordinates.X,
                newCoordinates.Y);
        }
        else if (shape == textRenderingModel.CDotShape)
        {
            aPixelCoordinates = textRenderingModel.ADotShape.PixelCoordinates;
            cPixelCoordinates = newCoordinates;
        }
        else if (shape == textRenderingModel.C1DotShape)
        {
            aPixelCoordinates = textRenderingModel.ADotShape.PixelCoordinates;
            cPixelCoordinates = new PixelCoordinates(newCoordinates.X,
                textRenderingModel.CDotShape.PixelCoordinates.Y);
        }
        else if (shape == textRenderingModel.DDotShape)
        {
            // D is (C.X, A.Y), the mirror of the B case: the X delta goes to C and the Y delta
            // goes to A.
            PixelDelta movingDelta = newCoordinates - textRenderingModel.DDotShape.PixelCoordinates;

            aPixelCoordinates = new PixelCoordinates(
                textRenderingModel.ADotShape.PixelCoordinates.X,
                (textRenderingModel.ADotShape.PixelCoordinates + movingDelta).Y);
            cPixelCoordinates = new PixelCoordinates(
                (textRenderingModel.CDotShape.PixelCoordinates + movingDelta).X,
                textRenderingModel.CDotShape.PixelCoordinates.Y);
        }
        else if (shape == textRenderingModel.D1DotShape)
        {
            aPixelCoordinates = new PixelCoordinates(
                textRenderingModel.ADotShape.PixelCoordinates.X,
                newCoordinates.Y);
            cPixelCoordinates = textRenderingModel.CDotShape.PixelCoordinates;
        }

        return (aPixelCoordinates, cPixelCoordinates);
    }
}
