/*
 * Abstract base record that each selection case here derives from.
 */
namespace Mobile.Domain.Drawings.Selection;

public abstract record SelectedShape
{
    /// <summary>
    /// One shared Nothing instance, created once when the type is first initialized.
    /// </summary>
    public static Nothing Nothing { get; } = new();
}
