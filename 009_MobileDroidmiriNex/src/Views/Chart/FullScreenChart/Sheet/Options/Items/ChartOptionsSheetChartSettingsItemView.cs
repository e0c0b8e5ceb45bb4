/*
 * Shows the chart settings entry of the options sheet in the shared card layout. The view model's
 * IsEnabled controls whether the item is visible at all, and ClickCommand drives taps and enabled
 * state. The title and icon are fixed values set in Localize and ApplyStyles.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.Options.Items;

[Register("mirinex.ChartOptionsSheetChartSettingsItemView")]
public sealed class ChartOptionsSheetChartSettingsItemView
    : BindableConstraintView<ChartOptionsSheetChartSettingsItemView, IChartOptionsSheetSettingsViewModel>
{
    public ChartOptionsSheetChartSettingsItemView(Context context, IAttributeSet? attributeSet = null) : base(context,
        attributeSet)
    {
    }

    protected override int LayoutId => Resource.Layout.ChartOptionsSheetItemView;

    public override InflatePriority InflatePriority => InflatePriority.Medium;

    protected override void CreateBindings(
        BindingDescriptionSet<ChartOptionsSheetChartSettingsItemView, IChartOptionsSheetSettingsViewModel> bindingSet
    )
    {
        base.CreateBindings(bindingSet);

        // Visibility follows IsEnabled, so a false value hides the whole item instead of only
        // disabling it.
        bindingSet
            .BindVisibility(this, x => x.IsEnabled)
            .BindClickAndEnability(this, x => x.ClickCommand);
    }

    protected override void Localize()
    {
        base.Localize();

        // The title is a literal string here, not an entry from MobileStrings.
        Title.Text = "Chart settings";
    }

    protected override void ApplyStyles()
    {
        base.ApplyStyles();

        // The null-conditional call skips the image when the icon view is missing.
        Icon?.SetImageResource(Resource.Drawable.ChartOptionSheetIcSettingsNew);
    }

    private ImageView Icon => FindViewById<ImageView>(Resource.Id.ChartOptionsSheetCardItemIcon);

    private TextView Title => FindViewById<TextView>(Resource.Id.ChartOptionsSheetCardItemText);
}
