using Core.Binding.Converters;

namespace Core.Binding.Combiners;

/// <summary>
/// Combines two source values into the target value with <see cref="Convert(T1, T2)"/>.
/// </summary>
public abstract class ValueCombiner<T1, T2, TResult> : IValueCombiner
{
    public Type[] SourceTypes => [typeof(T1), typeof(T2)];

    protected abstract TResult Convert(T1 first, T2 second);

    public object Combine(object[] values)
    {
        return Convert(ValueCast.To<T1>(values[0]), ValueCast.To<T2>(values[1]));
    }
}

/// <summary>
/// Combines three source values into the target value with <see cref="Convert(T1, T2, T3)"/>.
/// </summary>
public abstract class ValueCombiner<T1, T2, T3, TResult> : IValueCombiner
{
    public Type[] SourceTypes => [typeof(T1), typeof(T2), typeof(T3)];

    protected abstract TResult Convert(T1 first, T2 second, T3 third);

    public object Combine(object[] values)
    {
        return Convert(ValueCast.To<T1>(values[0]), ValueCast.To<T2>(values[1]), ValueCast.To<T3>(values[2]));
    }
}
