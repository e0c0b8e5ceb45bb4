/*
 * Lists chart symbols in a recycler view and lets the user pick one or open symbol search. Each
 * row shows the item's SymbolName, shows a check image only while IsSelected is true, and runs the
 * item's ClickCommand when tapped. The sheet registers ChartSymbolItemViewHolder as the row
 * factory, then binds Symbols as the items source. The search text and search image both run the
 * same FindSymbolCommand. Localize fills in the search label text.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using AndroidX.RecyclerView.Widget;
using Core.Binding;
using Core.Binding.Bindings;
using Google.Android.Material.BottomSheet;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using BindingContext = Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector;
using Mobile.LocalizedStrings;

namespace Mobile.Droid.miriNex.Views.Chart.FullScreenChart.Sheet.SymbolSelector;

/// <summary>
/// Row holder for one IChartSymbolSelectorItemViewModel, created through the creator set on the
/// sheet's recycler.
/// </summary>
public class ChartSymbolItemViewHolder : BaseRecyclerViewHolder<IChartSymbolSelectorItemViewModel>
{
    public ChartSymbolItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
    {
    }

    protected override void CreateBindings(View view, BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IChartSymbolSelectorItemViewModel>, IChartSymbolSelectorItemViewModel> bindingSet)
    {
        // The base bindings come first, and the row bindings are added to the same set.
        base.CreateBindings(view, bindingSet);

        // The name text is one-way. The check image's visibility follows IsSelected. The click
        // binding goes on the whole row view, not a child, so a tap anywhere on the row runs
        // ClickCommand.
        bindingSet
            .BindText(SymbolNameTextView, model => model.SymbolName, BindingMode.OneWay)
            .BindVisibility(CheckedImageView, vm => vm.IsSelected)
            .BindClickAndEnability(view, vm => vm.ClickCommand);
    }

    private TextView SymbolNameTextView => FindViewById<TextView>(2131231752);
    private ImageView CheckedImageView => FindViewById<ImageView>(2131231750);
}

/// <summary>
/// Register exposes the sheet to Java under this name for layout inflation.
/// </summary>
[Register("mirinex.ChartSymbolSelectorSheetView")]
public class ChartSymbolSelectorSheetView : BindableConstraintView<ChartSymbolSelectorSheetView, IChartSymbolSelectorSheetViewModel>
{
    /// <summary>
    /// One constructor covers both cases: creation in code, where attributeSet defaults to null,
    /// and XML inflation.
    /// </summary>
    public ChartSymbolSelectorSheetView(Context context, IAttributeSet? attributeSet = null) : base(context, attributeSet)
    {
    }

    public override InflatePriority InflatePriority => InflatePriority.High;

    protected override int LayoutId => Resource.Layout.view_chart_symbol_selector_window;

    private DecoratedRecyclerView ItemsRecyclerView => FindViewById<DecoratedRecyclerView>(Resource.Id.view_chart_symbol_selector_window_itemsRecyclerView);
    private TextView SearchText => FindViewById<TextView>(Resource.Id.view_chart_symbol_selector_window_search_text);
    private ImageView SearchImage => FindViewById<ImageView>(Resource.Id.view_chart_symbol_selector_window_search_image);

    protected override void CreateBindings(BindingContext.BindingDescriptionSet<ChartSymbolSelectorSheetView, IChartSymbolSelectorSheetViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);

        // The holder creator is set before the items source is bound, so the recycler has a
        // factory by the time Symbols supplies rows.
        ItemsRecyclerView.SetViewHolderCreator((itemView, context)
            => new ChartSymbolItemViewHolder(itemView, context));
        
        // The text and the icon share FindSymbolCommand, so both are enabled or disabled together
        // by that command.
        bindingSet.BindItemsSource(ItemsRecyclerView, vm => vm.Symbols)
            .BindClickAndEnability(SearchText, vm => vm.FindSymbolCommand)
            .BindClickAndEnability(SearchImage, vm => vm.FindSymbolCommand);
    }

    protected override void Localize()
    {
        base.Localize();

        // The label comes from MobileStrings, not from a binding, so it is set during localization
        // and not updated by the view model.
        SearchText.Text = MobileStrings.FindSymbolWindowTitle;
    }
}
