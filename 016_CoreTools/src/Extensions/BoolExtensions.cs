namespace Core.Tools.Extensions;

public static class BoolExtensions
{
    /// <summary>
    /// The value when the condition holds, else null: e.g. isSpecified.ThenNullable(price) keeps an
    /// unsent price from reading as zero.
    /// </summary>
    public static T? ThenNullable<T>(this bool condition, T value) where T : struct => condition ? value : null;
}
