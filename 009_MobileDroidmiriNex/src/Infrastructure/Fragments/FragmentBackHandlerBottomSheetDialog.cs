using Android.Content;
using Google.Android.Material.BottomSheet;
using Mobile.Droid.miriNex.Views;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Mobile.Droid.Infrastructure.Fragments;

/// <summary>
/// The dialog of a navigatable bottom sheet: the back key goes to the sheet fragment (which closes
/// its top page, or the sheet with its last page), and the sheet's peek height follows the page
/// shown.
/// </summary>
public class FragmentBackHandlerBottomSheetDialog : BottomSheetDialog
{
    private readonly NavigatableBottomSheetFragment _fragment;

    public FragmentBackHandlerBottomSheetDialog(Context context, NavigatableBottomSheetFragment fragment) : base(context)
    {
        _fragment = fragment;
    }

    public override void OnBackPressed()
    {
        if (_fragment.IsAdded)
        {
            _fragment.HandleBackPressed();
            return;
        }

        base.OnBackPressed();
    }

    /// <summary>
    /// A page whose view is laid out sets the peek height to its height; otherwise the sheet picks
    /// its height itself.
    /// </summary>
    public void UpdateHeight(IBottomSheetPageFragment page)
    {
        var height = (page as Fragment)?.View?.Height ?? 0;
        Behavior.PeekHeight = height > 0 ? height : BottomSheetBehavior.PeekHeightAuto;
    }
}
