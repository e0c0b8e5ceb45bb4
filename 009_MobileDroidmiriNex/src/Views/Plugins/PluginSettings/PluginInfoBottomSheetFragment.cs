/*
 * A bottom sheet that shows one plugin's details through bindings. The icon comes from bytes,
 * followed by the title, the developer nickname and the description. The toolbar carries a fixed
 * Info title and an empty right view, and the one fixed label is set in Localize.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Plugins.PluginSettings;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginSettings
{
    /// <summary>
    /// A plugin's Info sheet, opened from its settings sheet: its icon, title, developer and description.
    /// </summary>
    public class PluginInfoBottomSheetFragment : BaseBottomSheetFragment<IPluginInfoBottomSheetViewModel>
    {
        protected override int LayoutId => Resource.Layout.PluginInfoBottomSheetFragment;

        protected override View CreateToolbarTitleView() => MobileStrings.Info.ToTextView(Context!);

        /// <summary>
        /// An empty view fills the toolbar's right slot, so this sheet offers no right-hand action.
        /// </summary>
        protected override View CreateToolbarRightView() => new View(Context);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IPluginInfoBottomSheetViewModel>, IPluginInfoBottomSheetViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Icon and title are read through the nested PluginInfo object, while developer and
            // description come straight from the view model.
            bindingSet
                .BindImageFromByteArray(IconImageView, vm => vm.PluginInfo.IconBytes)
                .BindText(PluginTitleTextView, vm => vm.PluginInfo.Title)
                .BindText(DeveloperTextView, vm => vm.DeveloperNickName)
                .BindText(DescriptionTextView, vm => vm.Description);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);
            // Only the developer label is fixed text; everything else on the sheet comes from the
            // bindings.
            DeveloperLabelTextView.Text = MobileStrings.DeveloperColon;
        }

        /// <summary>
        /// These lookups run against the inflated layout on every access. The ! only tells the
        /// compiler the result is not null.
        /// </summary>
        private ImageView IconImageView => FindViewById<ImageView>(Resource.Id.plugin_icon_imageview)!;
        private TextView PluginTitleTextView => FindViewById<TextView>(Resource.Id.plugin_title_textview)!;
        private TextView DeveloperLabelTextView => FindViewById<TextView>(Resource.Id.plugin_developer_label_textview)!;
        private TextView DeveloperTextView => FindViewById<TextView>(Resource.Id.plugin_developer_textview)!;
        private TextView DescriptionTextView => FindViewById<TextView>(Resource.Id.plugin_description_textview)!;
    }
}
