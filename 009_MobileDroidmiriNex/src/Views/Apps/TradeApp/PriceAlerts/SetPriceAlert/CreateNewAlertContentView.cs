/*
 * Form for creating a price alert: pick a symbol, the price side, the condition, the price, a
 * comment and a popup option. CreateBindings wires each control to the content view model.
 * Localize fills in all captions in code. Controls are looked up by id on each access, so the
 * inflated layout must contain every id used here.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Infrastructure;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.Converters;
using AndroidX.ConstraintLayout.Widget;
using Core.Binding.Bindings;
using Core.Binding.BindingContext;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.PriceAlerts.SetPriceAlert
{
    /// <summary>
    /// The registered name is the Java class name, so layout XML that inflates this view must use
    /// "mirinex.CreateNewAlertContentView".
    /// </summary>
    [Register("mirinex.CreateNewAlertContentView")]
	public class CreateNewAlertContentView : BindableView<CreateNewAlertContentView, ICreateNewAlertContentViewModel>
    {
        public CreateNewAlertContentView(Context context, IAttributeSet attrs = null) : base(context, attrs)
	    {
	    }

        protected override int LayoutId => Resource.Layout.view_create_new_alert;

        private SymbolSelector SymbolSelector => FindViewById<SymbolSelector>(Resource.Id.SymbolSelector);
        private Button SetPriceAlertButton => FindViewById<Button>(Resource.Id.SetPriceAlertButton);
        private CheckBox ShowPopupCheckbox => FindViewById<CheckBox>(Resource.Id.ShowPopupCheckbox);
        private TextInputLayoutWithCharLimit CommentTextInputLayout => FindViewById<TextInputLayoutWithCharLimit>(Resource.Id.CommentTextInputLayout);
        private TextView ConditionTypeTextView => FindViewById<TextView>(Resource.Id.ConditionTypeTextView);
        private TextView SpotPriceTypeTextView => FindViewById<TextView>(Resource.Id.SpotPriceTypeTextView);
        private TextView SymbolBidAskQuotesTextView => FindViewById<TextView>(Resource.Id.SymbolBidAskQuotesTextView);
        private TwoSideSwitch ConditionTypeSwitch => FindViewById<TwoSideSwitch>(Resource.Id.ConditionTypeSwitch);
        private TwoSideSwitch PriceTypeSwitch => FindViewById<TwoSideSwitch>(Resource.Id.PriceTypeSwitch);
        private ConstraintLayout CantEditNotification => FindViewById<ConstraintLayout>(Resource.Id.CantEditNotification);
        private TextView CantEditNotificationTextView => FindViewById<TextView>(Resource.Id.CantEditNotificationTextView);
        private MaterialIncrementableNumericControl IncrementableNumericControl => FindViewById<MaterialIncrementableNumericControl>(Resource.Id.IncrementableNumericControl);

        protected override void CreateBindings(BindingDescriptionSet<CreateNewAlertContentView, ICreateNewAlertContentViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // Quotes shown under the selector come from the symbol selector's view model, not from
            // this view model directly.
            bindingSet.BindText(SymbolBidAskQuotesTextView, vm => vm.SymbolSelectorViewModel.SelectedSymbolQuotes)
                .BindChecked(ShowPopupCheckbox, vm => vm.ShowPopup)
                .BindProperty(IncrementableNumericControl, v => v.MaxDigitsAfterDot, vm => vm.Digits)
                .BindWithValidation(IncrementableNumericControl, nameof(ICreateNewAlertContentViewModel.SpotPrice), vm => vm.SpotPrice)
                .BindTextInputLayout(CommentTextInputLayout, vm => vm.Comment)
                .BindProperty(CommentTextInputLayout, v => v.CharacterLimit, vm => vm.CommentMaxLength)
                .BindClickAndEnability(SetPriceAlertButton, vm => vm.CreateAlertCommand)
                .BindVisibility(CantEditNotification, vm => vm.AccountIsSharedWithMe)
                .BindTwoSideSwitch(PriceTypeSwitch, vm => vm.SpotPriceType, SpotPriceTypeToIsSwitchRightItemSelectedConverter.Instance)
                .BindTwoSideSwitch(ConditionTypeSwitch, vm => vm.ConditionType, ConditionTypeToIsSwitchRightItemSelectedConverter.Instance);

            // Each increment or decrement of the price moves by one pip of the selected symbol, as
            // given by PipSize.
            bindingSet.BindOneWay(IncrementableNumericControl, (v, value) => v.StepSize = value, vm => vm.PipSize);

            // The symbol list is pushed one way into ItemsSource. The selected symbol is bound two
            // way, so a pick in the selector writes SelectedSymbol back to the model.
            bindingSet.BindOneWayNullifyOnDispose(SymbolSelector, (v, s) => v.ItemsSource = s, vm => vm.SymbolSelectorViewModel.Symbols)
                .BindProperty(SymbolSelector, v => v.SelectedItem, vm => vm.SymbolSelectorViewModel.SelectedSymbol, BindingMode.TwoWay);
        }

        protected override void Localize()
        {
            base.Localize();

            // Left and right captions must match the converters used in CreateBindings: left Bid
            // and right Ask, left Higher and right Lower.
            PriceTypeSwitch.LeftOptionText = MobileStrings.Bid;
            PriceTypeSwitch.RightOptionText = MobileStrings.Ask;
            ConditionTypeSwitch.LeftOptionText = MobileStrings.ConditionType_Higher;
            ConditionTypeSwitch.RightOptionText = MobileStrings.ConditionType_Lower;
            // The hint comes from the broker-specific strings provider, not from MobileStrings
            // like the other captions.
            SymbolSelector.SetHint(CommonInfrastructureServices.BrokerSpecificStringsProvider.SelectSymbol);
            SpotPriceTypeTextView.Text = MobileStrings.NotifyMeWhen;
            ConditionTypeTextView.Text = MobileStrings.Is;
            IncrementableNumericControl.Hint = MobileStrings.OrEqualTo;
            ShowPopupCheckbox.Text = MobileStrings.SetPriceAlertView_ShowPopup;
            CommentTextInputLayout.Hint = MobileStrings.Comment;
            SetPriceAlertButton.Text = MobileStrings.SetPriceAlertView_CreateAlert;
            CantEditNotificationTextView.Text = MobileStrings.YouCantEditPriceAlertsForSharedAccount;
        }
    }
}
