namespace Core.Binding.Combiners;

/// <summary>
/// Combines the values of several source paths into the one value of a target.
/// </summary>
public interface IValueCombiner
{
    Type[] SourceTypes { get; }

    object Combine(object[] values);
}
