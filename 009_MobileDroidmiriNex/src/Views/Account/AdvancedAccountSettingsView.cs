/*
 * A collapsible panel of advanced account settings bound to IAdvancedAccountSettingsViewModel.
 * Tapping the title group runs the view model's toggle command, and its IsExpanded flag both shows
 * or hides the collapsible group and picks the chevron icon. The account-type label and combo box
 * share one visibility flag. The swap-free checkbox has separate bindings for its checked state
 * and its visibility. Both combo boxes bind an item list and a selection, and their item text is
 * set up once the layout is ready.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.Converters;
using Mobile.Domain.Account;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.ComboBoxes;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.ListOption;
using Mobile.ViewModels.CreateAccount;

namespace Mobile.Droid.miriNex.Views.Account
{
	/// <summary>
	/// The registered Java name lets layout XML reference this view as
	/// mirinex.AdvancedAccountSettingsView.
	/// </summary>
	[Register("mirinex.AdvancedAccountSettingsView")]
	public class AdvancedAccountSettingsView : BindableConstraintView<AdvancedAccountSettingsView, IAdvancedAccountSettingsViewModel>
    {
		/// <summary>
		/// Inflation constructor taking XML attributes; all setup is left to the base class and the
		/// overrides below.
		/// </summary>
		public AdvancedAccountSettingsView(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
		{
		}

		/// <summary>
		/// The base class inflates this layout, and the child lookups below resolve against it.
		/// </summary>
		protected override int LayoutId =>  Resource.Layout.TemplateAdvancedAccountSettings;

		/// <summary>
		/// Each expression-bodied lookup calls FindViewById on every access with no caching, so
		/// these only return views after LayoutId has been inflated.
		/// </summary>
		private ImageView ArrowImageView => FindViewById<ImageView>(Resource.Id.ArrowImageView);

		private TextView TitleTextView => FindViewById<TextView>(Resource.Id.TitleTextView);

		private TextView AccountTypeTitleTextView => FindViewById<TextView>(Resource.Id.AccountTypeTitleTextView);

		private ComboBox AccountTypeComboBox => FindViewById<ComboBox>(Resource.Id.AccountTypeComboBox);

		private TextView LeverageTitleTextView => FindViewById<TextView>(Resource.Id.LeverageTitleTextView);

		private ComboBox LeverageComboBox => FindViewById<ComboBox>(Resource.Id.LeverageComboBox);

		private CheckBox SwapFreeCheckbox => FindViewById<CheckBox>(Resource.Id.SwapFreeCheckbox);

		private LinearLayout CollapsibleGroup => FindViewById<LinearLayout>(Resource.Id.CollapsibleGroup);

		private FrameLayout TitleGroup => FindViewById<FrameLayout>(Resource.Id.TitleGroup);

		protected override void CreateBindings(Core.Binding.BindingContext.BindingDescriptionSet<AdvancedAccountSettingsView, IAdvancedAccountSettingsViewModel> bindingSet)
		{
			// Base bindings are created first, and this method only adds to the same set.
			base.CreateBindings(bindingSet);

            // The account-type label and its combo box are hidden together when
            // IsAccountArrangementTypeVisible is false.
            bindingSet
				.BindVisibility(AccountTypeTitleTextView, vm => vm.IsAccountArrangementTypeVisible)
				.BindVisibility(AccountTypeComboBox, vm => vm.IsAccountArrangementTypeVisible)
				.BindChecked(SwapFreeCheckbox, vm => vm.IsSwapFree, Core.Binding.Bindings.BindingMode.Default)
				.BindVisibility(SwapFreeCheckbox, vm => vm.IsSwapFreeEnabled)
				.BindClickAndEnability(TitleGroup, vm => vm.ToggleIsExpandedCommand)
				.BindVisibility(CollapsibleGroup, vm => vm.IsExpanded)
				.BindDrawableId(ArrowImageView, vm => vm.IsExpanded, isExpanded => isExpanded ? Resource.Drawable.ic_chevron_up : Resource.Drawable.ic_chevron_down);

			// Each BindComboBox call binds the items source and then the selected value of one
			// combo box.
			bindingSet.BindComboBox(LeverageComboBox, vm => vm.Leverages, vm => vm.Leverage);
			bindingSet.BindComboBox(AccountTypeComboBox, vm => vm.AccountArrangements, vm => vm.SelectedAccountArrangementType);
		}

		protected override void OnLayoutReady()
		{
			base.OnLayoutReady();
			// Adapters are configured here rather than in CreateBindings because this runs once
			// the layout is ready. Leverage items are rendered as plain text through a converter.
			LeverageComboBox.Adapter.SetPlainTextItemView(LeverageViewModelToStringConverter.Instance);
			// Account-type items are option wrappers, and each row shows the wrapper's Title
			// rather than the enum value.
			AccountTypeComboBox.Adapter.SetPlainTextItemView<IListOptionViewModelWithValue<AccountArrangementType>>(wrapper => wrapper.Title);
		}

		protected override void Localize()
		{
			base.Localize();

			// The labels are static localized texts, set here rather than bound.
			TitleTextView.Text = MobileStrings.AdvancedAccountSettings;
			AccountTypeTitleTextView.Text = MobileStrings.AccountType;
			LeverageTitleTextView.Text = MobileStrings.Leverage;
			SwapFreeCheckbox.Text = MobileStrings.CreateAccountView_ShariahCompliantSwapFree;
		}
	}
}
