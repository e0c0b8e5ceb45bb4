/*
 * Bindable view for a symbol-level LanmeTor protection setting, inflated from the
 * symbol_take_profit layout with high inflate priority. CreateBindings ties the view model to the
 * child views: visibility, the pips input with its default and precision, the estimated price, the
 * balance share and the gross profit. Localize fills the static header labels and the hints.
 */
using Android.Views;
using Android.Widget;
using Core.Binding;
using BindingContext = Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Infrastructure;
using Mobile.ViewModels.Controls.Base.LanmeTor;
using static Mobile.LocalizedStrings.MobileStrings;

namespace Mobile.Droid.miriNex.Views.Controls.Protections;

[global::Android.Runtime.Register("ctrader.SymbolLanmeTorControlLazyContent")]
public sealed class SymbolLanmeTorControlLazyContent : BindableView<SymbolLanmeTorControlLazyContent, ISymbolLanmeTorViewModel>
{
    public SymbolLanmeTorControlLazyContent(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override InflatePriority InflatePriority => InflatePriority.High;

    protected override int LayoutId => Resource.Layout.symbol_take_profit;

    protected override void CreateBindings(BindingContext.BindingDescriptionSet<SymbolLanmeTorControlLazyContent, ISymbolLanmeTorViewModel> bindingSet)
    {
        // The base class's bindings are added to the set before these.
        base.CreateBindings(bindingSet);

        // The whole layout shows only while IsEnabled is true. The pips input is validated under
        // the key PipsValue, and its decimal places follow the symbol's PointDigits. The estimated
        // price is shown after the TildaSign string and a space.
        bindingSet
            .BindVisibility(RootConstraintLayout, vm => vm.IsEnabled)
            .BindWithValidation(IncrementableNumericControl, "PipsValue", vm => vm.PipsValue)
            .BindProperty(IncrementableNumericControl, v => v.DefaultValue, vm => vm.PipsDefaultValue)
            .BindProperty(IncrementableNumericControl, v => v.MaxDigitsAfterDot, vm => vm.DigitsInfoViewModel.Value.PointDigits)

            .BindOneWay(EstimatedPriceTextInputEditText, (v, value) => v.Text = $"{Mobile.LocalizedStrings.Generic.TildaSign} {value}", model => model.EstimatedPriceViewModel.Value)
            .BindText(BalanceTextView, vm => vm.BalancePercent.Value)
            .BindText(ProfitTextView, vm => vm.GrossProfit);
    }

    /// <inheritdoc />
    protected override void Localize()
    {
        base.Localize();

        // Each header is its localized label followed by a colon.
        BalanceHeaderTextView.Text = $@"{Mobile.LocalizedStrings.MobileStrings.Balance}:";
        ProfitHeaderTextView.Text = $@"{Mobile.LocalizedStrings.MobileStrings.Protection_GrossProfit}:";

        EstimatedPriceTextInputLayout.Hint = Price;
        // The pips hint comes from a broker-specific strings provider rather than from
        // MobileStrings.
        IncrementableNumericControl.Hint = Mobile.Infrastructure.CommonInfrastructureServices.BrokerSpecificStringsProvider.PipsInPlural;
    }

    /// <summary>
    /// Each accessor calls FindViewById on every access rather than caching the view.
    /// </summary>
    private Google.Android.Material.TextField.TextInputEditText EstimatedPriceTextInputEditText => FindViewById<Google.Android.Material.TextField.TextInputEditText>(Resource.Id.estimated_price_text);

    private TextView ProfitHeaderTextView => FindViewById<TextView>(Resource.Id.profit_header);

    private TextView BalanceHeaderTextView => FindViewById<TextView>(Resource.Id.balance_header);

    private TextView BalanceTextView => FindViewById<TextView>(Resource.Id.balance);

    private TextView ProfitTextView => FindViewById<TextView>(Resource.Id.profit);

    private Google.Android.Material.TextField.TextInputLayout EstimatedPriceTextInputLayout => FindViewById<Google.Android.Material.TextField.TextInputLayout>(Resource.Id.estimated_price_text_input_layout);

    private View RootConstraintLayout => FindViewById(Resource.Id.ConstraintRootLayout);

    private MaterialIncrementableNumericControl IncrementableNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.IncrementableNumericControl);
}
