/*
 * Binds the controls shared by every new-order tab to any INewOrderTabViewModel. It uses the
 * shared NewOrderTabView layout and finds each control by id on every access. The bindings come in
 * three groups. The first is the size with its margin and the info messages. The second is the
 * stop loss and LanmeTor, each of which passes its own view model to a protection control and
 * shows a price line and a gross-profit line. The third is the place-order button. Subclasses call
 * this CreateBindings first and then bind their own controls from the same layout.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.Protections;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// What every tab of the new-order page shows: the size with the margin it needs, the stop loss and
/// take profit with their estimated prices and gross profits, and the button that places the order
/// with its description. The subclasses show what only their order type has.
/// </summary>
public abstract class NewOrderTabViewBase<TViewModel> : TabFragment<TViewModel>
    where TViewModel : class, INewOrderTabViewModel
{
    /// <summary>
    /// Every tab inflates this one layout, so each id looked up here or in a subclass must exist in
    /// it.
    /// </summary>
    protected override int LayoutId => Resource.Layout.NewOrderTabView;

    /// <summary>
    /// These are expression-bodied properties, so every read looks the view up again; none of them
    /// is cached.
    /// </summary>
    private TextView TabInfoMessageTextView => FindViewById<TextView>(Resource.Id.tabInfoMessageTextView);
    private TextView ChangeHighLowTextView => FindViewById<TextView>(Resource.Id.changeHighLowTextView);
    private MaterialIncrementableNumericControl SizeNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.sizeNumericControl);
    private TextView ExpectedMarginTextView => FindViewById<TextView>(Resource.Id.expectedMarginTextView);
    private StopLossControl StopLossControl => FindViewById<StopLossControl>(Resource.Id.stopLossControl);
    private TextView StopLossPriceTextView => FindViewById<TextView>(Resource.Id.stopLossPriceTextView);
    private TextView StopLossProfitTextView => FindViewById<TextView>(Resource.Id.stopLossProfitTextView);
    private LanmeTorControl LanmeTorControl => FindViewById<LanmeTorControl>(Resource.Id.lanmeTorControl);
    private TextView LanmeTorPriceTextView => FindViewById<TextView>(Resource.Id.lanmeTorPriceTextView);
    private TextView LanmeTorProfitTextView => FindViewById<TextView>(Resource.Id.lanmeTorProfitTextView);
    private TextView PlaceOrderDescriptionTextView => FindViewById<TextView>(Resource.Id.placeOrderDescriptionTextView);
    private Button PlaceOrderButton => FindViewById<Button>(Resource.Id.placeOrderButton);

    /// <summary>
    /// The generic bindingSet is typed on BaseFragment of TViewModel, so each lambda sees the
    /// concrete tab view model.
    /// </summary>
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<TViewModel>, TViewModel> bindingSet)
    {
        // The base bindings are added before this class's own bindings.
        base.CreateBindings(view, bindingSet);

        // The size is entered in the kind the account uses (units, lots or stake); its errors are
        // those of that size view model.
        bindingSet
            .BindWithValidation(SizeNumericControl,
                vm => ((AbstractSizeViewModel)vm.SizeWithExpectedMarginViewModel.SizeViewModel.SizeValuesViewModel).Value,
                vm => vm.SizeWithExpectedMarginViewModel.SizeViewModel.SizeValuesViewModel.Errors[nameof(AbstractSizeViewModel.Value)])
            .BindOneWay(SizeNumericControl, (v, value) => v.Hint = value.HasChars() ? value : MobileStrings.Size, vm => vm.SizeWithExpectedMarginViewModel.SizeViewModel.SizeValuesViewModel.Label)
            .BindOneWay(SizeNumericControl, (v, value) => v.StepSize = value, vm => vm.SizeWithExpectedMarginViewModel.SizeViewModel.SizeValuesViewModel.Constraints.Step)
            .BindText(ExpectedMarginTextView, vm => vm.SizeWithExpectedMarginViewModel.ExpectedMargin)
            .BindText(TabInfoMessageTextView, vm => vm.TabInfoMessage)
            .BindText(ChangeHighLowTextView, vm => vm.ChangeHighLowDescriptionViewModel.Value);

        // The stop loss and LanmeTor views use the same pattern. The protection control takes the
        // sub view model as its data context. The price line is formatted through
        // StringFormatConverter, so an estimated price of 1.2345 shows as the localized word for
        // price followed by ": 1.2345". The gross profit is formatted with the
        // Protection_GrossProfit_0 string. Both lines are hidden while that protection's IsEnabled
        // is false.
        bindingSet
            .BindDataContext(StopLossControl, vm => vm.StopLossViewModel)
            .BindText(StopLossPriceTextView, vm => vm.StopLossViewModel.EstimatedPriceViewModel.Value, StringFormatConverter.Instance, MobileStrings.Price + ": {0}")
            .BindText(StopLossProfitTextView, vm => vm.StopLossViewModel.GrossProfit, StringFormatConverter.Instance, MobileStrings.Protection_GrossProfit_0)
            .BindVisibility(StopLossPriceTextView, vm => vm.StopLossViewModel.IsEnabled)
            .BindVisibility(StopLossProfitTextView, vm => vm.StopLossViewModel.IsEnabled)
            .BindDataContext(LanmeTorControl, vm => vm.LanmeTorViewModel)
            .BindText(LanmeTorPriceTextView, vm => vm.LanmeTorViewModel.EstimatedPriceViewModel.Value, StringFormatConverter.Instance, MobileStrings.Price + ": {0}")
            .BindText(LanmeTorProfitTextView, vm => vm.LanmeTorViewModel.GrossProfit, StringFormatConverter.Instance, MobileStrings.Protection_GrossProfit_0)
            .BindVisibility(LanmeTorPriceTextView, vm => vm.LanmeTorViewModel.IsEnabled)
            .BindVisibility(LanmeTorProfitTextView, vm => vm.LanmeTorViewModel.IsEnabled);

        // The button's title comes from the view model, not from Localize. Its click and enabled
        // state are both bound to PlaceOrderCommand.
        bindingSet
            .BindText(PlaceOrderButton, vm => vm.CreateOrderButtonTitle)
            .BindClickAndEnability(PlaceOrderButton, vm => vm.PlaceOrderCommand)
            .BindText(PlaceOrderDescriptionTextView, vm => vm.PlaceOrderButtonDescriptionViewModel.Value);
    }
}
