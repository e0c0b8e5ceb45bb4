/*
 * Two row views for the symbol selector combo box, both bound to ISymbolSelectorItemViewModel. The
 * header view shows the item title in a TextView found by id inside its content. The list item
 * view treats its whole content as the TextView and dims it when the item is disabled. Both
 * constructors are private, so the only way to build either view is CreateAndInitialize, which
 * constructs the view and then calls Initialize.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Views;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.SymbolSelector;

namespace Mobile.Droid.miriNex.Views.ActionBar
{
    /// <summary>
    /// SymbolSelectorComboBox Header View
    /// </summary>
    public class SymbolSelectorComboboxHeaderView : BaseListItemView<SymbolSelectorComboboxHeaderView, ISymbolSelectorItemViewModel>
    {
        private SymbolSelectorComboboxHeaderView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        /// <summary>
        /// The header layout must contain a TextView with this id inside Content.
        /// </summary>
        private TextView SymbolSelectorComboboxContent => Content.FindViewById<TextView>(Resource.Id.symbol_selector_combobox_header_content);

        /// <summary>
        /// With the constructor private, this is the only way to create the view, so every instance
        /// has had Initialize called.
        /// </summary>
        public static SymbolSelectorComboboxHeaderView CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            var itemView = new SymbolSelectorComboboxHeaderView(layoutInflaterHolder, dataContext, parent, templateId);
            itemView.Initialize();

            return itemView;
        }

        protected override void CreateBindings(Core.Binding.BindingContext.BindingDescriptionSet<SymbolSelectorComboboxHeaderView, ISymbolSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The header shows only the title and has no enabled-state styling.
            bindingSet.BindText(SymbolSelectorComboboxContent, vm => vm.Title);
        }
    }

    /// <summary>
    /// SymbolSelectorComboBox ListItem View
    /// </summary>
    public sealed class SymbolSelectorComboboxItemView : BaseListItemView<SymbolSelectorComboboxItemView, ISymbolSelectorItemViewModel>
    {
        private SymbolSelectorComboboxItemView(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(layoutInflaterHolder, dataContext, parent, templateId)
        {
        }

        /// <summary>
        /// Creates SymbolSelectorComboboxItemView using: <param name="layoutInflaterHolder" />,<param name="dataContext" />,<param name="parent" />,<param name="templateId" />.
        /// </summary>
        public static SymbolSelectorComboboxItemView CreateAndInitialize(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
        {
            var itemView = new SymbolSelectorComboboxItemView(layoutInflaterHolder, dataContext, parent, templateId);
            itemView.Initialize();

            return itemView;
        }

        protected override void CreateBindings(Core.Binding.BindingContext.BindingDescriptionSet<SymbolSelectorComboboxItemView, ISymbolSelectorItemViewModel> bindingSet)
        {
            base.CreateBindings(bindingSet);

            // The same TextView takes two bindings: Title sets its text, and IsEnabled sets its
            // opacity.
            bindingSet
                .BindText(SymbolSelectorComboboxItemContent, vm => vm.Title)
                .BindOneWay(SymbolSelectorComboboxItemContent, (v, value) =>
                            {
                                // For example, IsEnabled true gives full opacity (1.0), and false
                                // dims the row to 0.3.
                                v.Alpha = value ? 1.0f : 0.3f;
                            }, vm => vm.IsEnabled);
        }

        public int DoNotMoveRegion => 0;

        /// <summary>
        /// The `as` cast yields null unless the item layout's content root is itself a TextView,
        /// which the bindings above rely on.
        /// </summary>
        private TextView SymbolSelectorComboboxItemContent => Content as TextView;
    }
}
