/*
 * Builds the strategies filter screen partly by hand and partly through bindings. For each option
 * list, AddOptions adds a header showing the current selection and a horizontal row of clickable
 * option titles. A click writes the chosen option back through a setter delegate. The header is
 * redrawn by a closure kept in _refreshSelections, and the view model's PropertyChanged event runs
 * those closures. The fragment subscribes once per bind and unsubscribes when its view is
 * destroyed. The three fee fields are two-way bound through AmountToStringConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Filter;
using Mobile.ViewModels.Controls.ListOption;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.StrategyProviders
{
    /// <summary>
    /// The strategies filter: each option list as a line with its selected option and a row of its options (a click
    /// selects one), the three fee limits, and the apply button.
    /// </summary>
    public class StrategyProvidersFilterView : BaseFullScreenFragment<StrategyProvidersFilterViewModel>
    {
        /// <summary>
        /// Holds one refresh closure per option header, in the order the headers were added. It is
        /// cleared together with the container, so closures for discarded headers are never kept.
        /// </summary>
        private readonly List<Action> _refreshSelections = new();

        protected override int LayoutId => Resource.Layout.strategy_providers_filter_view;

        private LinearLayout OptionsContainer => FindViewById<LinearLayout>(Resource.Id.strategyFilterOptions);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<StrategyProvidersFilterViewModel>, StrategyProvidersFilterViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            var vm = DataContext;
            // Both the views and the closures are cleared first, so a repeated bind rebuilds the
            // option lists instead of appending a second copy of every header and row.
            OptionsContainer.RemoveAllViews();
            _refreshSelections.Clear();
            // Each call gets a getter and a setter for the same selection property. When
            // PropertyChanged fires, the header reads back the value that the click just wrote.
            AddOptions(MobileStrings.AccountType, vm.AccountTypes, () => vm.SelectedAccountType, option => vm.SelectedAccountType = option);
            AddOptions(MobileStrings.StrategyAge, vm.Ages, () => vm.SelectedAge, option => vm.SelectedAge = option);
            AddOptions("ROI", vm.Rois, () => vm.SelectedRoi, option => vm.SelectedRoi = option);
            AddOptions(MobileStrings.Period, vm.RoiPeriods, () => vm.SelectedRoiPeriod, option => vm.SelectedRoiPeriod = option);
            AddOptions(MobileStrings.Copiers, vm.FollowersAmounts, () => vm.SelectedFollowersAmount, option => vm.SelectedFollowersAmount = option);
            AddOptions(MobileStrings.StrategyProvidersFilterView_CopyingCapitalUSD, vm.FundsInManagementOptions, () => vm.SelectedFundsInManagement, option => vm.SelectedFundsInManagement = option);
            // Removing the handler before adding it keeps exactly one subscription when
            // CreateBindings runs again for the same view model. A second handler would refresh
            // every header twice.
            vm.PropertyChanged -= OnPropertyChanged;
            vm.PropertyChanged += OnPropertyChanged;

            var applyButton = FindViewById<Button>(Resource.Id.strategyFilterApplyButton);
            applyButton.Text = MobileStrings.StrategyProvidersFilterViewModel_FilterStrategies;
            // These bindings are two-way, so typed fee values flow back into the view model
            // through the converter, and model changes flow into the fields.
            bindingSet.BindTextWithValidation(FindViewById<TextInputLayout>(Resource.Id.strategyFilterVolumeFeeTextInputLayout), m => m.CommissionRate, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindTextWithValidation(FindViewById<TextInputLayout>(Resource.Id.strategyFilterManagementFeeTextInputLayout), m => m.ManagementFee, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindTextWithValidation(FindViewById<TextInputLayout>(Resource.Id.strategyFilterPerformanceFeeTextInputLayout), m => m.PerformanceFee, AmountToStringConverter.Instance, bindMode: BindingMode.TwoWay)
                .BindClickAndEnability(applyButton, m => m.ApplyCommand);
            // The hints are set directly rather than bound, so they stay fixed for the life of the
            // view.
            FindViewById<TextInputLayout>(Resource.Id.strategyFilterVolumeFeeTextInputLayout).Hint = MobileStrings.StrategyProvidersFilterView_VolumeFee_USDPerMil;
            FindViewById<TextInputLayout>(Resource.Id.strategyFilterManagementFeeTextInputLayout).Hint = MobileStrings.StrategyProvidersFilterView_ManagementFeeWithPercent;
            FindViewById<TextInputLayout>(Resource.Id.strategyFilterPerformanceFeeTextInputLayout).Hint = MobileStrings.StrategyProvidersFilterView_PerformanceFee_PercentFromHighWaterMark;
        }

        private void AddOptions<T>(string label, IReadOnlyList<IListOptionViewModelWithValue<T>> options,
            Func<IListOptionViewModelWithValue<T>> selected, Action<IListOptionViewModelWithValue<T>> select)
        {
            var header = new TextView(Context);
            // Refresh calls the getter every time instead of capturing a value, so it shows the
            // current selection. A null selection leaves only the label, a colon and a space.
            void Refresh() => header.Text = $"{label}: {selected()?.Title}";
            Refresh();
            // The closure is kept so that OnPropertyChanged can redraw this header later. The
            // header itself is not bound.
            _refreshSelections.Add(Refresh);
            OptionsContainer.AddView(header);

            var row = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
            foreach (var option in options)
            {
                var button = new TextView(Context) { Text = option.Title };
                // Each lambda captures its own iteration's option, because foreach variables are
                // per-iteration in C#. A click does not touch the header directly; the header
                // changes only when the view model raises PropertyChanged.
                button.Click += (_, _) => select(option);
                row.AddView(button);
            }
            OptionsContainer.AddView(row);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change refreshes every header, not only the one that changed. Each
            // refresh only re-reads one getter.
            foreach (var refresh in _refreshSelections) refresh();
        }

        public override void OnDestroyView()
        {
            // DataContext may already be null here, so the check keeps teardown from throwing.
            // Unsubscribing stops the view model from updating this fragment's discarded headers.
            if (DataContext != null) DataContext.PropertyChanged -= OnPropertyChanged;
            base.OnDestroyView();
        }
    }
}
