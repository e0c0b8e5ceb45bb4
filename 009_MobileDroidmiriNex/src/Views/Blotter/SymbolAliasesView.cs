using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.Blotter.Filter.SymbolAliases;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// The symbols whose signals the feed shows: a check box per symbol (and one for all of them), and the button that
    /// saves the feed's filter and closes the page.
    /// </summary>
    public class SymbolAliasesView : BaseFullScreenFragment<SymbolAliasesViewModelBase>
    {
        protected override int LayoutId => Resource.Layout.symbol_aliases_view;

        private CheckBoxTreeGroupView SymbolsView => FindViewById<CheckBoxTreeGroupView>(Resource.Id.symbolAliasesSymbols);
        private Button ApplyButton => FindViewById<Button>(Resource.Id.symbolAliasesApplyButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<SymbolAliasesViewModelBase>, SymbolAliasesViewModelBase> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            ApplyButton.Text = MobileStrings.Done;
            bindingSet.BindDataContext(SymbolsView, vm => vm.AllItemsGroupViewModel)
                .BindClickAndEnability(ApplyButton, vm => vm.ApplyCommand);
        }
    }
}
