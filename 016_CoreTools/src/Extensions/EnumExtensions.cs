namespace Core.Tools.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The values of the enum in ascending order of their numeric value, each value once (an alias
    /// name does not add a second entry).
    /// </summary>
    public static T[] GetValues<T>() where T : struct, Enum => Enum.GetValues<T>().Distinct().ToArray();
}
