namespace Core.Tools.Extensions;

public static class EnumExtensions
{
    /// <summary>
    /// The values of the enum in ascending order of their numeric value.
    /// </summary>
    public static T[] GetValues<T>() where T : struct, Enum => Enum.GetValues<T>();
}
