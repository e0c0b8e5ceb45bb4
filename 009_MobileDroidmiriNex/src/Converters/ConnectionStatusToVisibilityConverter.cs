/*
 * Shows a view only while the connection is not established.
 */
using System;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Controls.ActionBar;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ConnectionStatusToVisibilityConverter : ValueConverter<ConnectionStatusType, ViewStates>
{
    private ConnectionStatusToVisibilityConverter()
    {
    }

    /// <summary>
    /// Connected hides the view entirely with Gone. Disconnected and Reconnecting show it. Any
    /// other status throws ArgumentOutOfRangeException, so a new status needs a case here.
    /// </summary>
    protected override ViewStates TypedConvert(ConnectionStatusType value, object parameter)
    {
        return value switch
        {
            ConnectionStatusType.Connected => ViewStates.Gone,
            ConnectionStatusType.Disconnected or ConnectionStatusType.Reconnecting => ViewStates.Visible,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }

    public static readonly ConnectionStatusToVisibilityConverter Instance = new ConnectionStatusToVisibilityConverter();
}
