/*
 * A settings tab that binds three areas. The first is the account e-mail with its confirmation
 * panel. The second is two alert lists: the account's alerts with a header, and its margin-call
 * alerts. The third is this device's sound and vibration switches. The lists get their holder
 * setup when the layout is created, and their items, header context and all other values come from
 * bindings.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.ViewModels.Settings.Alerts;
using Mobile.LocalizedStrings;

namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    /// <summary>
    /// The settings' alerts tab: the account's alerts (e-mail and push switches, e-mail statements,
    /// daily status), its margin-call levels, and this device's sound and vibration switches.
    /// </summary>
    public sealed class AlertsSettingsTabView : TabFragment<DroidAlertsSettingsTabViewModel>
    {
        protected override int LayoutId => Resource.Layout.AlertsSettingsTabView;

        private TextView EmailTextView => FindViewById<TextView>(Resource.Id.alertsSettings_emailTextView);
        private View EmailConfirmationBlock => FindViewById<View>(Resource.Id.alertsSettings_emailConfirmationBlock);
        private View EmailConfirmationPanel => FindViewById<View>(Resource.Id.alertsSettings_emailConfirmationPanel);
        private TextView EmailConfirmationInformationTextView => FindViewById<TextView>(Resource.Id.alertsSettings_emailConfirmationInformationTextView);
        private Button SendConfirmationLinkButton => FindViewById<Button>(Resource.Id.alertsSettings_sendConfirmationLinkButton);
        private TextView EmailConfirmationErrorTextView => FindViewById<TextView>(Resource.Id.alertsSettings_emailConfirmationErrorTextView);
        private DecoratedRecyclerView AlertsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.alertsSettings_alertsRecyclerView);
        private TextView MarginCallsTitleTextView => FindViewById<TextView>(Resource.Id.alertsSettings_marginCallsTitleTextView);
        private DecoratedRecyclerView MarginCallsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.alertsSettings_marginCallsRecyclerView);
        private SwitchMaterial SoundSwitch => FindViewById<SwitchMaterial>(Resource.Id.alertsSettings_soundSwitch);
        private SwitchMaterial VibrationSwitch => FindViewById<SwitchMaterial>(Resource.Id.alertsSettings_vibrationSwitch);

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // Only the alerts list has a header holder. Both lists pick each row's layout with a
            // selector of the same kind, each with its own instance.
            AlertsRecyclerView.SetHeaderViewHolderCreator((itemView, context) => new AlertsHeaderRecyclerViewHolder(itemView, context))
                .SetItemTemplateSelector(new AlertItemTemplateSelector());
            MarginCallsRecyclerView.SetItemTemplateSelector(new AlertItemTemplateSelector());
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<DroidAlertsSettingsTabViewModel>, DroidAlertsSettingsTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(EmailTextView, vm => vm.CTraderIdEmail)
                .BindVisibility(EmailConfirmationBlock, vm => vm.ShowEmailConfirmationBlock)
                .BindInvertedVisibility(EmailConfirmationPanel, vm => vm.EmailConfirmationViewModel.IsEmailConfirmed)
                .BindText(EmailConfirmationInformationTextView, vm => vm.EmailConfirmationViewModel.InformationText)
                .BindText(SendConfirmationLinkButton, vm => vm.EmailConfirmationViewModel.SendConfirmationLinkButtonTitle)
                .BindClickAndEnability(SendConfirmationLinkButton, vm => vm.EmailConfirmationViewModel.SendConfirmationLinkCommand)
                .BindText(EmailConfirmationErrorTextView, vm => vm.EmailConfirmationViewModel.ErrorMessage)
                .BindHeaderContext(AlertsRecyclerView, vm => vm)
                .BindItemsSource(AlertsRecyclerView, vm => vm.CurrentTradeAccountNotificationsSettings.Alerts)
                .BindItemsSource(MarginCallsRecyclerView, vm => vm.CurrentTradeAccountNotificationsSettings.MarginCallAlerts)
                .BindChecked(SoundSwitch, vm => vm.DeviceCloudNotificationsSettings.IsSoundEnabled, BindingMode.TwoWay)
                .BindChecked(VibrationSwitch, vm => vm.DeviceCloudNotificationsSettings.IsVibrationEnabled, BindingMode.TwoWay)
                .BindVisibility(SoundSwitch, vm => vm.DeviceCloudNotificationsSettings.IsVisible)
                .BindVisibility(VibrationSwitch, vm => vm.DeviceCloudNotificationsSettings.IsVisible);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            // Only these three labels are fixed text; the other texts on the tab are bound.
            MarginCallsTitleTextView.Text = MobileStrings.AlertsSettingsTabView_MarginCalls;
            SoundSwitch.Text = MobileStrings.AlertsSettingsTabView_Sound;
            VibrationSwitch.Text = MobileStrings.AlertsSettingsTabView_Vibration;
        }
    }
}
