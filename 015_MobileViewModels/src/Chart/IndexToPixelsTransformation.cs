/*
 * Spreads indices evenly across a pixel width: with width 100 and count 5, index 2 maps to 100 * 2
 * / 4 = 50.
 */
namespace Mobile.ViewModels.Chart;

public class IndexToPixelsTransformation : IIndexToPixelsTransformation
{
    private readonly int _count;
    private readonly float _widthInPixels;

    public IndexToPixelsTransformation(float widthInPixels, int count)
    {
        _widthInPixels = widthInPixels;
        _count = count;
    }

    public float GetPixelByIndex(int index)
    {
        // needed to reach the right border when index == _count - 1
        return _widthInPixels * index / (_count - 1);
    }
}
