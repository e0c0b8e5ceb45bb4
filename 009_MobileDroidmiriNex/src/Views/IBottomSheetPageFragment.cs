using System;
using Android.Views;

namespace Mobile.Droid.miriNex.Views;

/// <summary>
/// A page shown inside the navigatable bottom sheet: it gives the sheet's toolbar its title and
/// right-hand views, asks the sheet to recompute its height, and can close itself.
/// </summary>
public interface IBottomSheetPageFragment
{
    event Action<IBottomSheetPageFragment> RefreshHeightRequested;

    View ToolbarTitleView { get; }

    View ToolbarRightView { get; }

    void Close();
}
