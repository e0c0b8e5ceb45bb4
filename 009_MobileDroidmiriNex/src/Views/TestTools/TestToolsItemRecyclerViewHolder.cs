/*
 * Binds one row of the test tools list. A tap on the row runs the item's command, the title fills
 * the text view, and the icon type is converted to a drawable resource id for the image.
 * TestToolsView creates one holder per row view through its view-holder creator.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.TestTools;

namespace Mobile.Droid.miriNex.Views.TestTools;

public class TestToolsItemRecyclerViewHolder : BaseRecyclerViewHolder<ITestToolsItemViewModel>
{
    private TextView TitleView => FindViewById<TextView>(Resource.Id.menuItemTitle);
    private ImageView IconImageView => FindViewById<ImageView>(Resource.Id.menuItemIcon);
    
    public TestToolsItemRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }
    
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ITestToolsItemViewModel>, ITestToolsItemViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        
        // The click is bound on ItemView, the whole row, so a tap anywhere in the row triggers
        // Command, not only a tap on the title or icon.
        bindingSet.BindClick(ItemView, vm => vm.Command)
                  .BindText(TitleView, vm => vm.Title)
                  .BindImageResourceFromId(IconImageView, vm => vm.IconType, Converters.MenuIconTypeToResourceIdConverter.Instance);
        
    }
}
