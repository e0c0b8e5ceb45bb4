/*
 * Persisted defaults for new text drawings: three colors, their opacity percents and the text
 * size. They start at the same numbers as TextDrawingConstants.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Drawings.Text;

public class TextDrawingDefaultsMemento : IRootMemento
{
   /// <summary>
   /// Each color starts as a new ColorMemento, so it is non-null before loading.
   /// </summary>
   public ColorMemento TextColor { get; set; } = new();
   public int TextColorOpacityPercent { get; set; } = 100;
   public ColorMemento BorderColor { get; set; } = new();
   public int BorderColorOpacityPercent { get; set; } = 100;
   public ColorMemento BackgroundColor { get; set; } = new();
   public int BackgroundColorOpacityPercent { get; set; } = 42;
   public int TextSize { get; set; } = 16;
}
