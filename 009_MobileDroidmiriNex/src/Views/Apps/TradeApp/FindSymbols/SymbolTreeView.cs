using System;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Google.Android.Material.TextField;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree.Groups;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.AddSymbols;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.FindSymbols;

/// <summary>
/// The symbol tree pages (find and add symbols, find a symbol): a search field and the asset classes, which expand
/// to their symbols and categories.
/// </summary>
public class SymbolTreeView : BaseFullScreenFragment<ISymbolTreeViewModel>
{
    protected override int LayoutId => Resource.Layout.symbol_tree_view;

    private TextInputLayout SearchTextInputLayout => FindViewById<TextInputLayout>(Resource.Id.symbol_tree_search)!;

    private DecoratedExpandableRecyclerView TreeRecyclerView => FindViewById<DecoratedExpandableRecyclerView>(Resource.Id.symbol_tree_recycler_view)!;

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<ISymbolTreeViewModel>, ISymbolTreeViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        TreeRecyclerView.SetItemTemplateSelector(new SymbolTreeTemplateSelector());
        // A new search makes a new tree; the adapter lays out its expanded groups as one list.
        bindingSet.BindTextInputLayout(SearchTextInputLayout, vm => vm.SearchText)
            .BindProperty(TreeRecyclerView, v => v.ExpandableCollectionAdapter, vm => vm.AssetClasses,
                assetClasses => new ExpandableCollectionAdapter<object>(assetClasses));
    }

    protected override void Localize(View view)
    {
        base.Localize(view);
        SearchTextInputLayout.Hint = LocalizedStrings.MobileStrings.Search;
    }
}

/// <summary>
/// Group rows (asset classes, categories) and the two kinds of symbol rows.
/// </summary>
public class SymbolTreeTemplateSelector : IExtendedTemplateSelector
{
    private const int Group = 0;
    private const int IncludableSymbol = 1;
    private const int Symbol = 2;

    public int GetItemViewType(object forItemObject) => forItemObject switch
    {
        IExpandableSymbolsViewModelGroup => Group,
        ILightSymbolViewModel => IncludableSymbol,
        _ => Symbol
    };

    public int GetItemLayoutId(int fromViewType) =>
        fromViewType == Group ? Resource.Layout.symbol_tree_group_item : Resource.Layout.symbol_tree_symbol_item;

    public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType) => viewType switch
    {
        Group => (view, context) => new SymbolTreeGroupViewHolder(view, context),
        IncludableSymbol => (view, context) => new IncludableSymbolViewHolder(view, context),
        _ => (view, context) => new FindSymbolItemViewHolder(view, context)
    };
}

/// <summary>
/// An asset class or category: its name; a tap expands or collapses it.
/// </summary>
public class SymbolTreeGroupViewHolder : BaseRecyclerViewHolder<ExpandableSymbolsGroupViewModelBase>
{
    public SymbolTreeGroupViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ExpandableSymbolsGroupViewModelBase>, ExpandableSymbolsGroupViewModelBase> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindText(FindViewById<TextView>(Resource.Id.symbol_tree_group_name)!, vm => vm.Name)
            .BindClickAndEnability(view, vm => vm.ToggleIsExpandedCommand);
    }
}

/// <summary>
/// A symbol of the find-and-add page: name, description and whether the current watchlist holds it; a tap selects it,
/// a tap on its box adds it to the current watchlist or takes it out.
/// </summary>
public class IncludableSymbolViewHolder : BaseRecyclerViewHolder<ILightSymbolViewModel>
{
    public IncludableSymbolViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ILightSymbolViewModel>, ILightSymbolViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindText(FindViewById<TextView>(Resource.Id.symbol_tree_symbol_name)!, vm => vm.Name)
            .BindText(FindViewById<TextView>(Resource.Id.symbol_tree_symbol_description)!, vm => vm.Description)
            .BindChecked(FindViewById<CheckBox>(Resource.Id.symbol_tree_symbol_included)!, vm => vm.IncludableSymbolViewModel.IsIncluded)
            .BindClick(FindViewById<CheckBox>(Resource.Id.symbol_tree_symbol_included)!, vm => vm.IncludableSymbolViewModel.ToggleIsIncludedCommand)
            .BindClickAndEnability(view, vm => vm.SelectCommand);
    }
}

/// <summary>
/// A symbol of the find-symbol page: name and description; a tap picks it.
/// </summary>
public class FindSymbolItemViewHolder : BaseRecyclerViewHolder<FindSymbolItemViewModel>
{
    public FindSymbolItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
        FindViewById<CheckBox>(Resource.Id.symbol_tree_symbol_included)!.Visibility = ViewStates.Gone;
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<FindSymbolItemViewModel>, FindSymbolItemViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindText(FindViewById<TextView>(Resource.Id.symbol_tree_symbol_name)!, vm => vm.Name)
            .BindText(FindViewById<TextView>(Resource.Id.symbol_tree_symbol_description)!, vm => vm.Description)
            .BindClickAndEnability(view, vm => vm.SelectCommand);
    }
}
