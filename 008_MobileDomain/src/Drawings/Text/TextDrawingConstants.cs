/*
 * Holds the default text size and opacity percents. The background default of 42 stays under the
 * 60 cap.
 */
namespace Mobile.Domain.Drawings.Text;

public class TextDrawingConstants
{
    public const int TextSize = 16;
    public const int TextColorOpacityPercent = 100;
    public const int BackgroundColorOpacityPercent = 42;
    public const int BorderOpacityPercent = 100;
}
