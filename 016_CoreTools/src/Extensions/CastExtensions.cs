namespace Core.Tools.Extensions;

/// <summary>
/// Plain casts written as calls, for chains where a cast would need parentheses. The fraction is
/// dropped, as a C# cast does.
/// </summary>
public static class CastExtensions
{
    public static int ToInt(this float value) => (int)value;
}
