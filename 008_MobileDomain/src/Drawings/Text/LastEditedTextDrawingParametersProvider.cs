/*
 * Each getter reads one field from the injected memento and converts colours with ToArgb.
 * SaveParameters writes all seven fields back at once. Nothing is kept in the instance, so a new
 * transient instance reads what an earlier one saved to the same memento.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Extensions;

namespace Mobile.Domain.Drawings.Text;

/// <summary>
/// Reads and saves the text label style kept in TextDrawingDefaultsMemento; one style is shared by
/// all text drawings.
/// </summary>
[Export(typeof(ILastEditedTextDrawingParametersProvider), InstanceKind.Transient)]
public sealed class LastEditedTextDrawingParametersProvider(TextDrawingDefaultsMemento memento)
    : ILastEditedTextDrawingParametersProvider
{
    /// <summary>
    /// Each colour has a matching opacity percent kept in its own memento field.
    /// </summary>
    public Argb GetBorderArgb() => memento.BorderColor.ToArgb();

    public int GetBorderOpacity() => memento.BorderColorOpacityPercent;

    public Argb GetTextArgb() => memento.TextColor.ToArgb();

    public Argb GetBackgroundArgb() => memento.BackgroundColor.ToArgb();

    public int GetTextOpacity() => memento.TextColorOpacityPercent;

    public int GetBackgroundOpacity() => memento.BackgroundColorOpacityPercent;

    public int GetTextSize() => memento.TextSize;

    /// <summary>
    /// The parameters pair each colour with its opacity in border, text, background order, followed
    /// by the text size. Callers must keep this order, because several parameters share a type and
    /// a swap would still compile.
    /// </summary>
    public void SaveParameters(Argb borderArgb, int borderColorOpacity, Argb textDrawingTextArgb,
        int textDrawingTextColorOpacity, Argb textDrawingBackgroundArgb,
        int textDrawingBackgroundColorOpacity, int textDrawingTextSize)
    {
        memento.BorderColor = borderArgb.ToColorMemento();
        memento.BorderColorOpacityPercent = borderColorOpacity;
        memento.TextColor = textDrawingTextArgb.ToColorMemento();
        memento.TextColorOpacityPercent = textDrawingTextColorOpacity;
        memento.BackgroundColor = textDrawingBackgroundArgb.ToColorMemento();
        memento.BackgroundColorOpacityPercent = textDrawingBackgroundColorOpacity;
        memento.TextSize = textDrawingTextSize;
    }
}
