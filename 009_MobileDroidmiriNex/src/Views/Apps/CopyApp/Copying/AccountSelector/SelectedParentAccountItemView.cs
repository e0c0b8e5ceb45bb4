/*
 * Renders a parent-account item in its selected form, using the fixed
 * SelectedParentAccountItemTemplate layout. It binds only the title and the live or demo icon,
 * leaving out the details line and the confirmation-required state that the list row shows.
 */
using Android.Runtime;
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using Mobile.ViewModels.Converters;
using AndroidX.AppCompat.Widget;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Apps.CopyApp.Copying.AccountSelector
{
    public class SelectedParentAccountItemView : BaseListItemView<SelectedParentAccountItemView, IParentAccountSelectorItemViewModel>
    {
        public SelectedParentAccountItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent) : base(layoutInflaterHolder, dataContext, parent, Resource.Layout.SelectedParentAccountItemTemplate)
        {
        }

        private TextView AccountLoginTextView => Content.FindViewById<TextView>(Resource.Id.title);

        private AppCompatImageView AccountIconImageView => Content.FindViewById<AppCompatImageView>(Resource.Id.leftImageView);

        protected override void CreateBindings(BindingDescriptionSet<SelectedParentAccountItemView, IParentAccountSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);
            
            bindingSet.BindText(AccountLoginTextView, vm => vm.Title);
            // Uses the same IsLive drawable choice as the list row, so the selected item and its
            // list entry show a matching icon.
            bindingSet.BindDrawableId(AccountIconImageView, vm => vm.IsLive, isLive => isLive ? Resource.Drawable.real_normal : Resource.Drawable.demo_normal);
        }
    }
}
