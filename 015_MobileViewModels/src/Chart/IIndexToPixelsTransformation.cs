/*
 * Maps an integer bar index to a single-precision pixel position.
 */
namespace Mobile.ViewModels.Chart;

public interface IIndexToPixelsTransformation
{
    float GetPixelByIndex(int index);
}
