/*
 * Maps a context menu icon to its drawable id. Only the contract and expand icons are supported.
 */
using System;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Controls.ContextMenu;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ContextMenuIconToImageIdConverter : ValueConverter<ContextMenuIcon, int>
{
    private ContextMenuIconToImageIdConverter()
    {
    }

    /// <summary>
    /// Only Contract and Expand are mapped. Any other value throws ArgumentOutOfRangeException
    /// rather than showing no icon.
    /// </summary>
    protected override int TypedConvert(ContextMenuIcon value, object parameter)
    {
        return value switch
        {
            ContextMenuIcon.Contract => Resource.Drawable.ic_contextmenu_contract,
            ContextMenuIcon.Expand => Resource.Drawable.ic_contextmenu_expand,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static readonly ContextMenuIconToImageIdConverter Instance = new ContextMenuIconToImageIdConverter();
}
