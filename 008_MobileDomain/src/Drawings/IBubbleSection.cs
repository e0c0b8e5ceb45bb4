/*
 * One bubble section with settable text, an icon, and a flag for whether the icon comes before the
 * text.
 */
namespace Mobile.Domain.Drawings;

public interface IBubbleSection
{
    string Text { get; set; }
    ShapeInterIcons Image { get; set; }
    bool ImageFirst { get; set; }
}
