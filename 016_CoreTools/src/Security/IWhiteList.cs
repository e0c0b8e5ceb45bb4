namespace Core.Tools.Security;

/// <summary>
/// Says whether an item is on a list of allowed items.
/// </summary>
public interface IWhiteList<in T>
{
    bool IsAllowed(T item);
}
