/*
 * Builds one row of the parent-account list, showing the account title, a live or demo icon and a
 * details line. When the item needs confirmation, the title, icon and details are dimmed through
 * BooleanToUnavailableAlphaConverter, and the row itself stops being clickable. In that case a
 * confirmation label and a separate click area appear, and that area runs
 * ConfirmationRequiredCommand instead of selecting the row. The layout is supplied by the caller
 * through templateId, so the same class can back different row templates as long as they contain
 * the ids looked up here.
 */
using Android.Runtime;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Converters;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.AccountSelector
{
    public class ParentAccountItemView : BaseListItemView<ParentAccountItemView, IParentAccountSelectorItemViewModel>
    {
        public ParentAccountItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        /// <summary>
        /// Each of these lookups searches Content on every read, and each expects the template
        /// passed in to contain the matching id.
        /// </summary>
        private TextView AccountLoginTextView => Content.FindViewById<TextView>(Resource.Id.title);

        private AppCompatImageView AccountIconImageView => Content.FindViewById<AppCompatImageView>(Resource.Id.leftImageView);

        private TextView ParentAccountDetailsTextView => Content.FindViewById<TextView>(Resource.Id.details);

        private TextView ConfirmationRequiredTextView => Content.FindViewById<TextView>(Resource.Id.confirmationRequired);
        
        private View ConfirmationRequiredClickArea => Content.FindViewById<View>(Resource.Id.confirmationRequiredClickArea);

        protected override void CreateBindings(BindingDescriptionSet<ParentAccountItemView, IParentAccountSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            
            bindingSet.BindText(AccountLoginTextView, vm => vm.Title);
            bindingSet.BindDrawableId(AccountIconImageView, vm => vm.IsLive, isLive => isLive ? Resource.Drawable.real_normal : Resource.Drawable.demo_normal);
            bindingSet.BindText(ParentAccountDetailsTextView, vm => vm.Details);
            // The same flag drives all three alpha bindings, so the title, icon and details always
            // fade together.
            bindingSet.BindProperty(AccountLoginTextView, v => v.Alpha, vm => vm.IsConfirmationRequired, BooleanToUnavailableAlphaConverter.Instance, null, BindingMode.OneWay);
            bindingSet.BindProperty(AccountIconImageView, v => v.Alpha, vm => vm.IsConfirmationRequired, BooleanToUnavailableAlphaConverter.Instance, null, BindingMode.OneWay);
            bindingSet.BindProperty(ParentAccountDetailsTextView, v => v.Alpha, vm => vm.IsConfirmationRequired, BooleanToUnavailableAlphaConverter.Instance, null, BindingMode.OneWay);
            // With the row unclickable, taps on a row that needs confirmation can only reach the
            // confirmation click area below.
            bindingSet.BindOneWay(Content, (v, isConfirmationRequired) => v.Clickable = !isConfirmationRequired, vm => vm.IsConfirmationRequired);
            bindingSet.BindVisibility(ConfirmationRequiredTextView, vm => vm.IsConfirmationRequired);
            
            // The click area is visible only together with the label, so its command can only run
            // for items that need confirmation.
            bindingSet.BindVisibility(ConfirmationRequiredClickArea, vm => vm.IsConfirmationRequired);
            bindingSet.BindClick(ConfirmationRequiredClickArea, vm => vm.ConfirmationRequiredCommand);
        }
        
        public override void Localize()
        {
            base.Localize();
            // The label text is set here during localization rather than through a binding,
            // because it does not depend on the item.
            ConfirmationRequiredTextView.Text = MobileStrings.ConfirmationRequiredTitle;
        }
    }
}
