namespace Mobile.Domain.Drawings;

/// <summary>
/// One part of a drawing's bubble label: a text and an optional icon shown before or after it.
/// </summary>
public sealed class BubbleSection : IBubbleSection
{
    public BubbleSection(string text, ShapeInterIcons image, bool imageFirst)
    {
        Text = text;
        Image = image;
        ImageFirst = imageFirst;
    }

    public string Text { get; set; }

    public ShapeInterIcons Image { get; set; }

    public bool ImageFirst { get; set; }
}
