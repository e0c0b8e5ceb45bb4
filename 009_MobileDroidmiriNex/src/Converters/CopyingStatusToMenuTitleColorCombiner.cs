using Android.Graphics;
using Android.Views;
using Core.Binding.Combiners;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Apps.CopyApp.Copying;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Colour of a copying header: negative when the copying has an error, is cut off or its
/// collateral is used up, neutral while it stops or is stopped, positive while it copies.
/// </summary>
public sealed class CopyingStatusToMenuTitleColorCombiner : ValueCombiner<CopyingStatus, bool, Color?>
{
    private readonly View _view;

    public CopyingStatusToMenuTitleColorCombiner(View view) => _view = view;

    protected override Color? Convert(CopyingStatus copyingStatus, bool isCollateralOver)
    {
        if (isCollateralOver)
            return _view.GetMaterialColor(Resource.Attribute.colorNegative);

        return copyingStatus switch
        {
            CopyingStatus.Error or CopyingStatus.StopsOut or CopyingStatus.SourceDisconnected or CopyingStatus.Disconnected
                => _view.GetMaterialColor(Resource.Attribute.colorNegative),
            CopyingStatus.Stopping or CopyingStatus.Stopped => _view.GetMaterialColor(Resource.Attribute.colorNeutral),
            _ => _view.GetMaterialColor(Resource.Attribute.colorPositive)
        };
    }
}
