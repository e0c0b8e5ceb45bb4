/*
 * Settings tab that binds general preferences (timezone, language, status panel switch, spark
 * chart period), the app version, an update offer and a contact button to a
 * GeneralSettingsTabViewModel. CreateBindings wires values and commands, OnLayoutCreated sets how
 * the three combo boxes draw their items, and Localize writes the fixed captions from
 * MobileStrings. View lookups are expression-bodied properties, so each read calls FindViewById
 * again instead of caching the view.
 */
using System;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Binding.Converters;
using Google.Android.Material.SwitchMaterial;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Infrastructure.Dialogs;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.Converters;
using Mobile.ViewModels.Settings;

namespace Mobile.Droid.miriNex.Views.Settings
{
    public sealed class GeneralSettingsTabView : TabFragment<GeneralSettingsTabViewModel>
    {
        #region Properties

        protected override int LayoutId => Resource.Layout.GeneralSettingsTabView;

        #region Bindable

        #endregion

        #region ItemsSource

        #endregion

        #region Visual elements

        /// <summary>
        /// These captions have no bindings; Localize is the only place in this class that sets
        /// their text.
        /// </summary>
        private TextView TimezoneSpinnerTitleTextView => FindViewById<TextView>(Resource.Id.timezoneSpinnerTitleTextView);
        private TextView LanguageSpinnerTitleTextView => FindViewById<TextView>(Resource.Id.languageSpinnerTitleTextView);
        private TextView StatusPanelTitleTextView => FindViewById<TextView>(Resource.Id.statusPanelTitleTextView);
        private TextView VersionTitleTextView => FindViewById<TextView>(Resource.Id.versionTitleTextView);
        private TextView VersionTextView => FindViewById<TextView>(Resource.Id.versionTextView);
        private TextView SparkChartPeriodTextView => FindViewById<TextView>(Resource.Id.sparkChartPeriodTextView);

        private ComboBox TimezoneComboBox => FindViewById<ComboBox>(Resource.Id.timezoneSpinner);
        private TextView UserTimeTextView => FindViewById<TextView>(Resource.Id.userTimeTextView);
        private ComboBox LanguageComboBox => FindViewById<ComboBox>(Resource.Id.languageSpinner);
        private SwitchMaterial StatusPanelSwitch => FindViewById<SwitchMaterial>(Resource.Id.statusPanelswitch);

        private ComboBox SparkChartPeriodComboBox => FindViewById<ComboBox>(Resource.Id.sparkChartPeriodсomboBox);
        private Button ContactFormButton => FindViewById<Button>(Resource.Id.contactFormButton);
        private LinearLayout ContactFormButtonPanel => FindViewById<LinearLayout>(Resource.Id.contactFormButtonPanel);

        /// <summary>
        /// These panels and the update button are shown only while IsNewVersionAvailable is true.
        /// </summary>
        private LinearLayout AvailableVersionPanel => FindViewById<LinearLayout>(Resource.Id.availableVersionPanel);
        private TextView AvailableVersionTitleTextView => FindViewById<TextView>(Resource.Id.availableVersionTitleTextView);
        private TextView AvailableVersionTextView => FindViewById<TextView>(Resource.Id.availableVersionTextView);
        private LinearLayout UpdatePanel => FindViewById<LinearLayout>(Resource.Id.updatePanel);
        private Google.Android.Material.Button.MaterialButton UpdateButton => FindViewById<Google.Android.Material.Button.MaterialButton>(Resource.Id.updateButton);

        #endregion

        #endregion

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<GeneralSettingsTabViewModel>, GeneralSettingsTabViewModel> bindingSet)
        {
            // Base bindings go into the set first, and this tab's bindings are added after them.
            base.CreateBindings(view, bindingSet);

            // The user time goes through StringFormatConverter as a 24-hour time followed by
            // day.month.year; for example, hour 9 and minute 5 become 09:05 ahead of the date. The
            // status switch is the only binding in this chain given an explicit TwoWay mode, so
            // toggling it writes back to ShowStatusPanel. Both version panels follow the same
            // flag, so they appear and hide together.
            bindingSet.BindText(UserTimeTextView, vm => vm.UserTime, StringFormatConverter.Instance, "{0:HH:mm dd.MM.yyyy}")
                .BindChecked(StatusPanelSwitch, vm => vm.ShowStatusPanel, BindingMode.TwoWay)
                .BindText(VersionTextView, vm => vm.Version)
                .BindVisibility(AvailableVersionPanel, vm => vm.IsNewVersionAvailable)
                .BindText(AvailableVersionTextView, vm => vm.AvailableVersion)
                .BindVisibility(UpdatePanel, vm => vm.IsNewVersionAvailable)
                .BindClick(UpdateButton, vm => vm.UpdateCommand);

            bindingSet.BindComboBox(TimezoneComboBox, vm => vm.TimezoneOffsets, vm => vm.TimezoneOffset);
            bindingSet.BindComboBox(LanguageComboBox, vm => vm.Languages, vm => vm.SelectedLanguage);
            // The spark chart paths both go through the nested SparkChartSettingsViewModel, for
            // the option list and for the selected period.
            bindingSet.BindComboBox(SparkChartPeriodComboBox, vm => vm.SparkChartSettingsViewModel.Options, vm => vm.SparkChartSettingsViewModel.SelectedSparkChartPeriod);

            // The panel's visibility comes from the command's IsVisible through
            // TrueToVisibleFalseToInvisibleConverter. The button's click and enabled state come
            // from the same command, so it can be visible but disabled.
            bindingSet.BindVisibility(ContactFormButtonPanel, model => model.ContactFormCommand.IsVisible, TrueToVisibleFalseToInvisibleConverter.Instance)
                .BindClickAndEnability(ContactFormButton, model => model.ContactFormCommand);
        }

        protected override void OnLayoutCreated()
        {
            base.OnLayoutCreated();

            // The language list uses one holder for open dropdown rows and another for the closed
            // selected view. Each setter returns the adapter, which lets the calls chain.
            LanguageComboBox.Adapter
                .SetDropdownItemViewCreator(SelectLanguageDropdownItemHolder.CreateAndInitialize)
                .SetSelectedItemViewCreator(SelectLanguageSelectedItemHolder.CreateAndInitialize);

            // Timezone offsets are shown as text made by UtcTimeOffsetConverter, and spark chart
            // options show their Title. The type argument tells the adapter what item type the
            // lambda receives.
            TimezoneComboBox.Adapter.SetPlainTextItemView(UtcTimeOffsetConverter.Instance);
            SparkChartPeriodComboBox.Adapter.SetPlainTextItemView<IListOptionViewModelWithValue<SparkChartPeriod>>(wrapper => wrapper.Title);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            TimezoneSpinnerTitleTextView.Text = Mobile.LocalizedStrings.MobileStrings.Settings_TimezoneOffset;
            LanguageSpinnerTitleTextView.Text = Mobile.LocalizedStrings.MobileStrings.Language;
            StatusPanelTitleTextView.Text = Mobile.LocalizedStrings.MobileStrings.Settings_ShowBalancePanel;
            VersionTitleTextView.Text = Mobile.LocalizedStrings.MobileStrings.Settings_Version;
            AvailableVersionTitleTextView.Text = Mobile.LocalizedStrings.MobileStrings.AvailableVersion;
            SparkChartPeriodTextView.Text = Mobile.LocalizedStrings.MobileStrings.Settings_TimeframeForSparkCharts;

            ContactFormButton.Text = Mobile.LocalizedStrings.MobileStrings.ContactDeveloperButton;
            UpdateButton.Text = Mobile.LocalizedStrings.MobileStrings.UpdateVerb;
        }
    }
}
