/*
 * Full-screen fragment that lists the test tools. The recycler view's rows come from the view
 * model's Items collection, and each row is rendered by a TestToolsItemRecyclerViewHolder.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.TestTools;
using static Mobile.Droid.miriNex.Resource.Layout;
using static Mobile.Droid.miriNex.Resource.Id;

namespace Mobile.Droid.miriNex.Views.TestTools;

public class TestToolsView : BaseFullScreenFragment<ITestToolsViewModel>
{
    protected override int LayoutId => partTestToolsView;

    private DecoratedRecyclerView Items => FindViewById<DecoratedRecyclerView>(testToolsItems);
    
    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ITestToolsViewModel>, ITestToolsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        
        bindingSet.BindItemsSource(Items, model => model.Items);
    }
    
    protected override void OnLayoutCreated()
    {
        base.OnLayoutCreated();

        // The creator is registered only after the layout exists, because Items finds the recycler
        // view by id in the inflated layout. It builds one holder per row view, using the binding
        // context that the list supplies.
        Items.SetViewHolderCreator((itemView, context) => new TestToolsItemRecyclerViewHolder(itemView, context));
    }
}
