/*
 * Binds one row of the plugin management list to an IManagePluginsItemViewModel: the plugin title,
 * an icon built from bytes, and settings and delete image buttons wired to the row's commands.
 */
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.CoreBinding;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Plugins.ManagePlugins;

namespace Mobile.Droid.miriNex.Views.Plugins.ManagePlugins
{
    public class ManagePluginsItemViewHolder : BaseRecyclerViewHolder<IManagePluginsItemViewModel>
    {
        public ManagePluginsItemViewHolder(View itemView, IAndroidBindingContext context) 
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IManagePluginsItemViewModel>, IManagePluginsItemViewModel> bindingSet)
        {
           // Both buttons are plain ImageViews, and BindClickAndEnability ties each one to its
           // command for both clicks and enabled state.
           bindingSet.BindText(TitleTextView, vm => vm.Title)
                .BindImageFromByteArray(IconImageView, vm => vm.IconBytes)
                .BindClickAndEnability(SettingsButton, vm => vm.SettingsCommand)
                .BindClickAndEnability(DeleteButton, vm => vm.DeleteCommand);
                
        }

        /// <summary>
        /// Lookups search ItemView, the row's own view, on every read and pass the result through
        /// NotNull before use.
        /// </summary>
        private TextView TitleTextView => ItemView.FindViewById<TextView>(Resource.Id.title_textview).NotNull();
        private ImageView IconImageView => ItemView.FindViewById<ImageView>(Resource.Id.plugin_icon_imageview).NotNull();
        private ImageView SettingsButton => ItemView.FindViewById<ImageView>(Resource.Id.plugin_settings_button).NotNull();
        private ImageView DeleteButton => ItemView.FindViewById<ImageView>(Resource.Id.plugin_delete_button).NotNull();
    }
}
