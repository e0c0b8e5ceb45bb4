namespace Core.Tools.Collections;

/// <summary>
/// A comparer that calls the given comparison.
/// </summary>
public sealed class RelayComparer<T> : IComparer<T>
{
    private readonly Comparison<T> _comparison;

    public RelayComparer(Comparison<T> comparison)
    {
        _comparison = comparison;
    }

    public int Compare(T x, T y) => _comparison(x, y);
}
