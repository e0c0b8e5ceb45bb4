/*
 * Holds the shapes of one text drawing on screen: a text frame and nine dots, among them the A and
 * C corners and a centre dot. A and C alone define the box, and RenderingBounds and TapBounds are
 * both recomputed from them on each read. Selection is exclusive: Select first clears every shape,
 * then marks at most one and exposes it as SelectedShape. The placement strategy reads and
 * advances PlacementState.
 */
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.DrawingPlacement;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;
using Mobile.ViewModels.Chart.Geometry;
using System;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Text;

public sealed class TextRenderingModel : ITextRenderingModel
{
    public TextRenderingModel(
        string instanceId,
        ITextFrameShape textFrameShape,
        IDotShape aDotShape,
        IDotShape a1DotShape,
        IDotShape bDotShape,
        IDotShape b1DotShape,
        IDotShape cDotShape,
        IDotShape c1DotShape,
        IDotShape dDotShape,
        IDotShape d1DotShape,
        IDotShape oDotShape)
    {
        InstanceId = instanceId;
        TextFrameShape = textFrameShape;
        ADotShape = aDotShape;
        A1DotShape = a1DotShape;
        BDotShape = bDotShape;
        B1DotShape = b1DotShape;
        CDotShape = cDotShape;
        C1DotShape = c1DotShape;
        DDotShape = dDotShape;
        D1DotShape = d1DotShape;
        ODotShape = oDotShape;
    }

    /// <summary>
    /// Defaults to Finished, so a model built outside placement counts as complete. The placement
    /// strategy sets PlacePointA explicitly.
    /// </summary>
    public TwoPointsPlacementState PlacementState { get; set; } = TwoPointsPlacementState.Finished;

    private Bounds Boundary
    {
        get
        {
            // A and C may lie in any order after dragging, so the corners are sorted. For example,
            // A (300, 150) and C (100, 50) give left 100, top 50, right 300, bottom 150.
            var a = ADotShape.PixelCoordinates;
            var c = CDotShape.PixelCoordinates;
            var isLeftToRight = a.X <= c.X;
            var isTopToBottom = a.Y <= c.Y;

            var xLeft = isLeftToRight ? a.X : c.X;
            var xRight = isLeftToRight ? c.X : a.X;
            var yTop = isTopToBottom ? a.Y : c.Y;
            var yBottom = isTopToBottom ? c.Y : a.Y;

            return Bounds.CreateByRectCoordinates(xLeft, yTop, xRight, yBottom);
        }
    }

    public ITextFrameShape TextFrameShape { get; }
    public IDotShape ADotShape { get; }
    public IDotShape A1DotShape { get; }
    public IDotShape BDotShape { get; }
    public IDotShape B1DotShape { get; }
    public IDotShape CDotShape { get; }
    public IDotShape C1DotShape { get; }
    public IDotShape DDotShape { get; }
    public IDotShape D1DotShape { get; }
    public IDotShape ODotShape { get; }

    public string InstanceId { get; }

    public bool IsLocked { get; set; }
    public UIThreadDrawingType DrawingType => UIThreadDrawingType.Text;
    public Bounds RenderingBounds => Boundary;
    public Bounds TapBounds => Boundary;

    public void Select(SelectedShape selectedShape)
    {
        // Deselecting first keeps at most one shape selected. Any value that is not a
        // SelectedText, such as SelectedShape.Nothing, leaves nothing selected.
        Deselect();

        if (selectedShape is SelectedText selectedText)
            switch (selectedText.Value)
            {
                case RectangleSelectedShape.A:
                    ADotShape.IsSelected = true;
                    SelectedShape = ADotShape;
                    break;

                case RectangleSelectedShape.A1:
                    A1DotShape.IsSelected = true;
                    SelectedShape = A1DotShape;
                    break;

                case RectangleSelectedShape.B:
                    BDotShape.IsSelected = true;
                    SelectedShape = BDotShape;
                    break;

                case RectangleSelectedShape.B1:
                    B1DotShape.IsSelected = true;
                    SelectedShape = B1DotShape;
                    break;

                case RectangleSelectedShape.C:
                    CDotShape.IsSelected = true;
                    SelectedShape = CDotShape;
                    break;

                case RectangleSelectedShape.C1:
                    C1DotShape.IsSelected = true;
                    SelectedShape = C1DotShape;
                    break;

                case RectangleSelectedShape.D:
                    DDotShape.IsSelected = true;
                    SelectedShape = DDotShape;
                    break;

                case RectangleSelectedShape.D1:
                    D1DotShape.IsSelected = true;
                    SelectedShape = D1DotShape;
                    break;

                case RectangleSelectedShape.ODot:
                    ODotShape.IsSelected = true;
                    SelectedShape = ODotShape;
                    break;

                case RectangleSelectedShape.TextFrame:
                    TextFrameShape.IsSelected = true;
                    SelectedShape = TextFrameShape;
                    break;

                // An unknown value throws after every shape has already been deselected.
                default:
                    throw new ArgumentOutOfRangeException();
            }
    }

    public IShape SelectedShape { get; private set; }

    private void Deselect()
    {
        // SelectedShape is null whenever nothing is selected, including before the first call to
        // Select.
        SelectedShape = null;

        ADotShape.IsSelected = false;
        A1DotShape.IsSelected = false;
        BDotShape.IsSelected = false;
        B1DotShape.IsSelected = false;
        CDotShape.IsSelected = false;
        C1DotShape.IsSelected = false;
        DDotShape.IsSelected = false;
        D1DotShape.IsSelected = false;
        ODotShape.IsSelected = false;
        TextFrameShape.IsSelected = false;
    }
}
