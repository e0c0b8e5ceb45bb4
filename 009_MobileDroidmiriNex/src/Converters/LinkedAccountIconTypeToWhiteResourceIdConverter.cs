/*
 * Maps a LinkedAccountIconType to the drawable id of its white icon, the counterpart of the
 * colored converter. Only Default is handled, and any other value throws
 * ArgumentOutOfRangeException.
 */
using System;
using Core.Binding.Converters;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The white drawable of a linked account's icon.
/// </summary>
public sealed class LinkedAccountIconTypeToWhiteResourceIdConverter : ValueConverter<LinkedAccountIconType, int>
{
    /// <summary>
    /// The only instance there can be, since the constructor is private.
    /// </summary>
    public static readonly LinkedAccountIconTypeToWhiteResourceIdConverter Instance = new();

    private LinkedAccountIconTypeToWhiteResourceIdConverter()
    {
    }

    protected override int TypedConvert(LinkedAccountIconType value, object parameter) => value switch
    {
        LinkedAccountIconType.Default => Resource.Drawable.ic_linked_account_white,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };
}
