/*
 * A row view for one linked account in a list, bound to an ILinkedAccountViewModel for title with
 * broker name, details text, icon, swap-free marker and broker logo. It also shows availability. A
 * progress bar appears while TemporaryUnavailable is true. While IsUnavailable is true, the main
 * container's alpha comes from a converter and the row's Clickable flag is cleared. A confirmation
 * label and its click area appear together when IsConfirmationRequired is true, and tapping the
 * area runs ConfirmationRequiredCommand.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Account.ManageAccounts
{
	public sealed class LinkedAccountItemView : BaseListItemView<LinkedAccountItemView, ILinkedAccountViewModel>
	{
		private AppCompatImageView AccountIconImageView => Content.FindViewById<AppCompatImageView>(2131232801);
		private BrokerLogoView BrokerLogoView => Content.FindViewById<BrokerLogoView>(2131232802);
		private TextView LinkedTraderAccountLogin => Content.FindViewById<TextView>(2131232806);
		private TextView LinkedTraderAccountDetails => Content.FindViewById<TextView>(2131232805);
		private View SwapIcon => Content.FindViewById<View>(2131232809);
		private View MainContainer => Content.FindViewById<View>(2131232807);
		private ProgressBar ProgressBar => Content.FindViewById<ProgressBar>(2131232808);
		private TextView ConfirmationRequiredTextView => Content.FindViewById<TextView>(2131232804);
		private View ConfirmationRequiredClickArea => Content.FindViewById<View>(2131232803);

		public LinkedAccountItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
			: base(layoutInflaterHolder, dataContext, parent, templateId)
		{
		}

		/// <summary>
		/// Reads and writes the Clickable flag of the root content view; the IsUnavailable binding
		/// drives it.
		/// </summary>
		public bool IsClickable
		{
			get => Content.Clickable;
			set => Content.Clickable = value;
		}

		/// <summary>
		/// Sets the confirmation label's visibility straight from the incoming data context. A
		/// context that is not an ILinkedAccountViewModel, null included, leaves the label
		/// unchanged.
		/// </summary>
		public override void WillUseItemView(object dataContext)
		{
			if (dataContext is ILinkedAccountViewModel vm)
				ConfirmationRequiredTextView.Visibility = vm.IsConfirmationRequired.ToViewState();
		}

		protected override void CreateBindings(BindingDescriptionSet<LinkedAccountItemView, ILinkedAccountViewModel> bindingSet)
		{
			base.CreateBindings(bindingSet);

			// MainContainer's Alpha is a one-way conversion of IsUnavailable through
			// BooleanToUnavailableAlphaConverter. The BindOneWay step inverts IsUnavailable into
			// IsClickable, so true makes the row not clickable and false makes it clickable. The
			// confirmation label and click area share one visibility source, so the tappable area
			// is never visible without its label.
			bindingSet
				.BindText(LinkedTraderAccountLogin, vm => vm.TitleWithBrokerName)
				.BindDrawableId(AccountIconImageView, model => model.IconType, Converters.LinkedAccountIconTypeToColoredResourceIdConverter.Instance)
				.BindVisibility(SwapIcon, model => model.IsSwapFree)
				.BindText(LinkedTraderAccountDetails, vm => vm.ShortDetailsText)
				.BindDataContext(this.BrokerLogoView, vm => vm.BrokerLogoViewModel)
				.BindVisibility(this.BrokerLogoView, vm => vm.BrokerLogoViewModel.IsVisible)
				.BindVisibility(ProgressBar, vm => vm.TemporaryUnavailable)
				.BindProperty(MainContainer, v => v.Alpha, vm => vm.IsUnavailable, BooleanToUnavailableAlphaConverter.Instance, null, BindingMode.OneWay)
				.BindOneWay(this, (LinkedAccountItemView v, bool isUnavailable) => v.IsClickable = !isUnavailable, vm => vm.IsUnavailable)
				.BindVisibility(ConfirmationRequiredTextView, vm => vm.IsConfirmationRequired)
				.BindVisibility(ConfirmationRequiredClickArea, vm => vm.IsConfirmationRequired)
				.BindClick(ConfirmationRequiredClickArea, vm => vm.ConfirmationRequiredCommand);
		}

		protected override void ApplyStyles()
		{
			base.ApplyStyles();
			// The null-conditional call means the logo is simply not styled if the view isn't
			// found in Content.
			this.BrokerLogoView?.SetFontAndWhiteColor(Resource.Style.Body3);
		}

		public override void Localize()
		{
			base.Localize();
			// The label's text is set directly on each Localize call; only its visibility is
			// bound.
			ConfirmationRequiredTextView.Text = MobileStrings.ConfirmationRequiredTitle;
		}
	}
}
