/*
 * Maps a LinkedAccountIconType to the drawable id of its colored icon. Only Default has one, and
 * any other value throws ArgumentOutOfRangeException.
 */
using System;
using Core.Binding.Converters;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The colored drawable of a linked account's icon.
/// </summary>
public sealed class LinkedAccountIconTypeToColoredResourceIdConverter : ValueConverter<LinkedAccountIconType, int>
{
    /// <summary>
    /// The only instance there can be, since the constructor is private.
    /// </summary>
    public static readonly LinkedAccountIconTypeToColoredResourceIdConverter Instance = new();

    private LinkedAccountIconTypeToColoredResourceIdConverter()
    {
    }

    protected override int TypedConvert(LinkedAccountIconType value, object parameter) => value switch
    {
        LinkedAccountIconType.Default => Resource.Drawable.ic_linked_account,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };
}
