using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Plugins.PluginsPanel;

namespace Mobile.Droid.miriNex.Views.Plugins.PluginsPanel
{
    /// <summary>
    /// One button of a plugin strip, titled with its plugin (or "Add plugin"): a tap opens the plugin's sheet, a long tap
    /// its settings sheet; it is gone while its view model is not visible.
    /// </summary>
    public class PluginButtonViewHolder : BaseRecyclerViewHolder<IPluginButtonViewModel>
    {
        public PluginButtonViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPluginButtonViewModel>, IPluginButtonViewModel> bindingSet)
        {
            bindingSet.BindText(PluginButton, vm => vm.Title)
                .BindClick(PluginButton, vm => vm.TapCommand)
                .BindLongClick(PluginButton, vm => vm.LongTapCommand)
                .BindVisibility(PluginButton, vm => vm.IsVisible);
        }

        private Button PluginButton => ItemView.FindViewById<Button>(Resource.Id.plugin_button).NotNull();
    }
}
