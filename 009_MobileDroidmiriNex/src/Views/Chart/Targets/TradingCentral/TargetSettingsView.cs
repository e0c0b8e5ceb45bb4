using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Settings;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral;

/// <summary>
/// The target settings page of the chart's symbol (from the chart's target sheet): its title and the switch that
/// shows every support and resistance level of a signal on the chart, not only its target.
/// </summary>
public class TargetSettingsView : BaseFullScreenFragment<ITargetSettingsViewModel>
{
    protected override int LayoutId => Resource.Layout.target_settings_view;

    private TextView TitleTextView => FindViewById<TextView>(Resource.Id.targetSettingsTitleTextView);
    private SwitchMaterial DisplayAllSupportResistancesSwitch => FindViewById<SwitchMaterial>(Resource.Id.targetSettingsDisplayAllSwitch);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ITargetSettingsViewModel>, ITargetSettingsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        DisplayAllSupportResistancesSwitch.Text = MobileStrings.DisplayAllSupportResistances;
        bindingSet.BindText(TitleTextView, vm => vm.Title)
            .BindChecked(DisplayAllSupportResistancesSwitch, vm => vm.DisplayAllSupportResistances, BindingMode.TwoWay);
    }
}
