using Core.Container;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Drawings.UIThreadDrawings;

namespace Mobile.ViewModels.Chart.Panels.Drawings;

/// <summary>
/// The text of a text drawing as its frame draws it: the text with its size, colour, opacity and
/// style.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(ITextParametersFactory))]
public sealed class TextParametersFactory : ITextParametersFactory
{
    public TextParameters CreateFromDrawing(IUIThreadText drawing) =>
        new()
        {
            Text = drawing.Text ?? string.Empty,
            TextSize = drawing.TextSize,
            Argb = drawing.TextArgb,
            OpacityPercent = drawing.TextColorOpacityPercent,
            IsBold = drawing.IsBold,
            IsItalic = drawing.IsItalic,
        };
}
